/*
 * Lowercase changelog type code, unlike the uppercase codes in the restaurant classes.
 */
namespace Talteto.Models.Shared.BusinessChangelogs
{
    public static class BusinessChangelogType
    {
        public const string PromoReturns = "promoquestdet";
    }
}
