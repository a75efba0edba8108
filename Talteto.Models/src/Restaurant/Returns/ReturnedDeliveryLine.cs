/*
 * Defines two promotion return types. PromoReturnLine holds a detail id, a fix switch, ordered,
 * forecast and executed quantities with a unit key, and a version. It points to a
 * PromoReturnProduct, which carries keys, descriptions, a unit key, minimum and maximum order
 * quantities, promo days, and a conversion factor with IndUOMKey.
 */
using Newtonsoft.Json;
using System;


namespace Talteto.Models.Restaurant.Returns
{
    public class PromoReturnLine
    {
        public string PromoQuestDetId { get; set; }
        public PromoReturnProduct PromoReturnProduct { get; set; }

        public bool? FixSw { get; set; }
        public double? QtyOrd { get; set; }
        public double? QtyFcst { get; set; }
        public int? Version { get; set; }
        public string QtyUOMKey { get; set; }
        public double? QtyExec { get; set; }
    }

    public class PromoReturnProduct
    {
        public string Id { get; set; }
        public string PromoQuestMatKey { get; set; }
        public string ShortDescr { get; set; }
        public string LongDescr { get; set; }
        public string UomKey { get; set; }
        public double? MinQtyOrd { get; set; }
        public double? MaxQtyOrd { get; set; }
        public int? PromoDays { get; set; }
        public double? Ind2SUConv { get; set; }
        public string IndUOMKey { get; set; }
    }
}
