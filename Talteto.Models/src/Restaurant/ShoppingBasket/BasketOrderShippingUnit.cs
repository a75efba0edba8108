/*
 * Holds the full shipping-unit data for a basket line: keys, units of measure, conversion,
 * grouping keys, price, currency and sort key.
 */
namespace Talteto.Models.Restaurant.ShoppingBasket
{
    public class BasketOrderShippingUnit
    {
        public string SuId { get; set; }
        public string SuKey { get; set; }
        public string LongDescr { get; set; }
        public string SuUomKey { get; set; }
        public string IndUomKey { get; set; }
        public double? Ind2SUConv { get; set; }
        public string DistributionTemperatureGroupKey { get; set; }
        public string DetailSUGroupKey { get; set; }
        public double? PricePerSU { get; set; }
        public string CurrencyKey { get; set; }
        public string SortKey { get; set; }
        /// <summary>
        /// Built from SuKey, not ConsolidatedSuKey; a null SuKey turns into an empty string in the
        /// join, so the path ends in "/.jpg".
        /// </summary>
        public string ImageUrl => "/products/images/s/" + SuKey + ".jpg";
        public string DisplaySuKey { get; set; }
        /// <summary>
        /// Uses the same display-key fallback as the other shipping-unit models.
        /// </summary>
        public string ConsolidatedSuKey => !string.IsNullOrEmpty(DisplaySuKey) ? DisplaySuKey : SuKey;
    }
}
