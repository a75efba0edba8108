/*
 * User kinds numbered 0 to 3, with Unknown as the default value.
 */
namespace Talteto.Models.Enums
{
    public enum UserType
    {
        Unknown,
        Driver,
        Dc,
        Cust
    }
}
