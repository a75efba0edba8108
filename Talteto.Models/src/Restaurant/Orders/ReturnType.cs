/*
 * Holds one return type code, with different text from BusinessChangelogType.PromoReturns.
 */
namespace Talteto.Models.Restaurant.Orders
{
    public static class ReturnType
    {
        public const string PromoReturns = "PROMORETQUEST";
    }
}
