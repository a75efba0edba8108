/*
 * Product data for an order line: keys, description, unit keys and conversion, price with
 * currency, remaining days, extra info, push and ROP switches, sort key and display key.
 */
namespace Talteto.Models.Restaurant.Orders
{
    public class OrderProduct
    {
        public string SuKey { get; set; }

        public string LongDescr { get; set; }

        public string SuUOMKey { get; set; }

        public string IndUOMKey { get; set; }

        public double? Ind2SUConv { get; set; }

        public string DistTempGrpKey { get; set; }

        public double? PricePerSU { get; set; }

        public string CurrencyKey { get; set; }

        public int? RemainBBDDays { get; set; }

        public string AdditionalProductInfo { get; set; }

        public bool? IsPushSW { get; set; }

        public bool? IsROPSW { get; set; }

        public string SortKey { get; set; }

        public string DisplaySuKey { get; set; }

        /// <summary>
        /// Prefers DisplaySuKey and falls back to SuKey when it is null or empty, so "" with SuKey
        /// "A1" gives "A1".
        /// </summary>
        public string ConsolidatedSuKey => !string.IsNullOrEmpty(DisplaySuKey) ? DisplaySuKey : SuKey;
    }
}
