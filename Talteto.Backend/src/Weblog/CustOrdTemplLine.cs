/*
 * Holds one CustOrdTemplLine record as exchanged in JSON. The record is identified by its own id
 * and a CustOrdTemplId, plus an optional PredCustOrdTemplLineId. Version and BasketVersion are
 * kept as separate counters. It embeds a ShippingUnitBase and a QtyRuleSet as nested objects. It
 * adds quantities, price, currency, sequence, delivery date, UserMod, DateMod and several flags.
 * The class performs no checks, so quantities, rules and versions relate to each other only
 * through the code that reads them.
 */
namespace Talteto.Backend.Weblog
{
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class CustOrdTemplLine 
    {
        [global::Newtonsoft.Json.JsonProperty("basketOrdQty", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? BasketOrdQty { get; set; }

        [global::Newtonsoft.Json.JsonProperty("basketVersion", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? BasketVersion { get; set; }

        [global::Newtonsoft.Json.JsonProperty("custOrdTemplLineId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CustOrdTemplLineId { get; set; }

        [global::Newtonsoft.Json.JsonProperty("custOrdTemplId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CustOrdTemplId { get; set; }

        [global::Newtonsoft.Json.JsonProperty("predCustOrdTemplLineId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PredCustOrdTemplLineId { get; set; }

        [global::Newtonsoft.Json.JsonProperty("version", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Version { get; set; }

        [global::Newtonsoft.Json.JsonProperty("su", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public ShippingUnitBase Su { get; set; }

        [global::Newtonsoft.Json.JsonProperty("qtyRuleSet", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public QtyRuleSet QtyRuleSet { get; set; }

        [global::Newtonsoft.Json.JsonProperty("defaultQtyOrd", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? DefaultQtyOrd { get; set; }

        [global::Newtonsoft.Json.JsonProperty("longDescr", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }

        [global::Newtonsoft.Json.JsonProperty("isImportantSw", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsImportantSw { get; set; }

        [global::Newtonsoft.Json.JsonProperty("actQtyOrd", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? ActQtyOrd { get; set; }

        [global::Newtonsoft.Json.JsonProperty("suUOMKey", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SuUOMKey { get; set; }

        [global::Newtonsoft.Json.JsonProperty("isAsrtSW", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsAsrtSW { get; set; }

        [global::Newtonsoft.Json.JsonProperty("isRopSw", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsRopSw { get; set; }

        [global::Newtonsoft.Json.JsonProperty("pricePerSU", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? PricePerSU { get; set; }

        [global::Newtonsoft.Json.JsonProperty("currencyKey", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CurrencyKey { get; set; }

        [global::Newtonsoft.Json.JsonProperty("seq", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Seq { get; set; }

        [global::Newtonsoft.Json.JsonProperty("deliDate", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? DeliDate { get; set; }

        [global::Newtonsoft.Json.JsonProperty("userMod", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string UserMod { get; set; }

        [global::Newtonsoft.Json.JsonProperty("dateMod", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? DateMod { get; set; }

        [global::Newtonsoft.Json.JsonProperty("distTempGrpKey", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistTempGrpKey { get; set; }

        [global::Newtonsoft.Json.JsonProperty("detailSUGrpKey", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DetailSUGrpKey { get; set; }

        [global::Newtonsoft.Json.JsonProperty("weightPerSU", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string WeightPerSU { get; set; }
    
    }

}
