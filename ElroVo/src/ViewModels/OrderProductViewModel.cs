/*
 * Product data shown when ordering, with two derived helpers: a key to display and a path to the
 * product image.
 */
namespace ElroVo.ViewModels
{
    public class OrderProductViewModel
    {
        public string SuKey { get; set; }

        public string LongDescription { get; set; }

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
        /// A non-empty DisplaySuKey wins; a null or empty one falls back to SuKey.
        /// </summary>
        public string ConsolidatedSuKey => string.IsNullOrEmpty(DisplaySuKey) ? SuKey : DisplaySuKey;

        /// <summary>
        /// Relative path built from SuKey, for example "A1" gives "/products/images/s/A1.jpg".
        /// DisplaySuKey is never used here.
        /// </summary>
        public string ImageUrl => "/products/images/s/" + SuKey + ".jpg";
    }
}
