/*
 * Holds product data in one flat object: shipping-unit keys, units of measure and conversion,
 * grouping keys, price, claim limits and ordering flags. It also carries a basket version and a
 * basket order quantity.
 */
namespace Talteto.Models.Shared.Products
{
    public class Product
    {
        public int? MinOrdQty { get; set; }
        public string SuUomKey { get; set; }
        public string IndUomKey { get; set; }
        public double? Ind2SuConv { get; set; }
        public string DistTempGrpKey { get; set; }
        public string DetailSuGrpKey { get; set; }
        public double? PricePerSu { get; set; }
        public string MainSuGrpKey { get; set; }
        public string SubSuGrpKey { get; set; }
        public string DistTransGrpKey { get; set; }
        public int? RemainBbdDays { get; set; }
        public string AdditionalProductInfo { get; set; }
        public string SuKey { get; set; }
        public string SuId { get; set; }
        public string LongDescr { get; set; }
        public string CurrencyKey { get; set; }
        public int? OrdLayerQty { get; set; }
        public bool? IsRopsw { get; set; }
        public bool? IsAsrtsw { get; set; }
        public bool? IsPushsw { get; set; }
        public bool? CanBeOrderedsw { get; set; }
        public double? MaxSuClaimQty { get; set; }
        public double? MaxIndClaimQty { get; set; }
        public string CustOrdGrpKey { get; set; }
        public string SortKey { get; set; }
        public string DisplaySuKey { get; set; }
        public bool? CustOrdAddSw { get; set; }
        public bool IsWeightBasedSW { get; set; }
        public double? WeightPerSU { get; set; }
        /// <summary>
        /// Uses the same DisplaySuKey-over-SuKey fallback as the basket shipping-unit models.
        /// </summary>
        public string ConsolidatedSuKey => !string.IsNullOrEmpty(DisplaySuKey) ? DisplaySuKey : SuKey;
        public int? BasketVersion { get; set; }
        public double? BasketOrderQuantity { get; set; }
        /// <summary>
        /// False when IsPushsw or IsRopsw is true; a null flag counts as false, so both null gives
        /// true. CanBeOrderedsw plays no part here.
        /// </summary>
        public bool CanOrder => !IsPushsw.GetValueOrDefault() && !IsRopsw.GetValueOrDefault();
        /// <summary>
        /// Built from the raw SuKey, so products that share a display key but have different SuKeys
        /// get different image paths.
        /// </summary>
        public string ImageUrl => "/products/images/s/" + SuKey + ".jpg";
    }
}
