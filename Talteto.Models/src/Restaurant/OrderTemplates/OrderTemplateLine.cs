/*
 * One line of an order template: its product, quantity rules, default and actual ordered
 * quantities, basket quantity and version, importance, price, sequence, delivery date and audit
 * fields.
 */
using Talteto.Models.Restaurant.Orders;
using Talteto.Models.Restaurant.ShoppingBasket;
using System;

namespace Talteto.Models.Restaurant.OrderTemplates
{
    public class OrderTemplateLine
    {
        public double BasketOrdQty { get; set; }
        public int? BasketVersion { get; set; }
        public int CustOrdTemplLineId { get; set; }
        public int CustOrdTemplId { get; set; }
        public int? PredCustOrdTemplLineId { get; set; }
        public int? Version { get; set; }
        public BasketOrderBasicShippingUnit Su { get; set; }
        public QuantityRuleSet QtyRuleSet { get; set; }
        /// <summary>
        /// OrderTemplate counts this value and sums it, cut to an int, for lines that pass its
        /// filter.
        /// </summary>
        public double DefaultQtyOrd { get; set; }
        public string LongDescr { get; set; }
        public bool IsImportantSw { get; set; }
        public double ActQtyOrd { get; set; }
        public string SuUOMKey { get; set; }
        /// <summary>
        /// Only lines with this set are counted in OrderTemplate's DefaultQuantity and SumQuantity.
        /// </summary>
        public bool IsAsrtSW { get; set; }
        public double PricePerSU { get; set; }
        public string CurrencyKey { get; set; }
        public int Seq { get; set; }
        public DateTime? DeliDate { get; set; }
        public string UserMod { get; set; }
        public DateTime? DateMod { get; set; }
        public string DistTempGrpKey { get; set; }
        public string DetailSUGrpKey { get; set; }
        /// <summary>
        /// Kept as text, unlike the numeric PricePerSU.
        /// </summary>
        public string WeightPerSU { get; set; }
        /// <summary>
        /// OrderTemplate treats null as false here, so lines without a value still count.
        /// </summary>
        public bool? IsRopSw { get; set; }
    }
}
