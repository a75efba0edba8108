/*
 * Holds the keys and description of a shipping unit used by basket lines.
 */
namespace Talteto.Models.Restaurant.ShoppingBasket
{
    public class BasketOrderBasicShippingUnit
    {
        public string SuId { get; set; }
        public string SuKey { get; set; }
        public string DisplaySuKey { get; set; }
        public string LongDescr { get; set; }
        /// <summary>
        /// Falls back to SuKey when DisplaySuKey is null or empty.
        /// </summary>
        public string ConsolidatedSuKey => !string.IsNullOrEmpty(DisplaySuKey) ? DisplaySuKey : SuKey;
    }
}
