/*
 * Declares one Parse method that reports as a bool whether a number string parses.
 */
namespace Talteto.Shared.Services.Interfaces
{
    public interface IPhoneNumberService
    {
        bool Parse(string number);
    }
}
