/*
 * Flattens one basket line's shipping-unit keys, quantity and version together with the same
 * summary fields as BasketOrderHeader.
 */
namespace Talteto.Models.Restaurant.ShoppingBasket
{
    public class BasketOrderHeaderWithLine
    {
        public string SuKey { get; set; }
        public string DisplaySuKey { get; set; }
        public string SuId { get; set; }
        public double? QtyOrd { get; set; }
        public int? Version { get; set; }
        public string CurrencyKey { get; set; }
        public int? LineCountWithQuantity { get; set; }
        public double? SumPrice { get; set; }
        public int? SumSU { get; set; }
        /// <summary>
        /// DisplaySuKey wins unless it is null or empty, as in the other shipping-unit models.
        /// </summary>
        public string ConsolidatedSuKey => !string.IsNullOrEmpty(DisplaySuKey) ? DisplaySuKey : SuKey;
    }
}
