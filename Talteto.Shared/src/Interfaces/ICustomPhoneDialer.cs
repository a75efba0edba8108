/*
 * Dialer contract with separate methods to validate a phone number and to open it.
 */
namespace Talteto.Shared.Interfaces
{
    public interface ICustomPhoneDialer
    {
        void ValidateOpen(string number);
        void Open(string number);
    }
}
