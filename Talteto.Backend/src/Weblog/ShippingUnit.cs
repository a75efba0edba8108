/*
 * Describes one shipping unit as Json.NET reads it from the API: string keys and group keys, a
 * conversion factor between two UOM keys, a price with currency, a day count and descriptive text.
 * The class has no logic, and every member is an auto-property whose JSON name is fixed by its
 * JsonProperty attribute. Renaming a C# property therefore leaves the wire format unchanged, but
 * editing an attribute string changes it. Because the class is partial, further members can be
 * declared in other files of the same namespace.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Talteto.Backend.Weblog
{
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class ShippingUnit 
    {
        /// <summary>
        /// All nineteen properties use Required.Default and NullValueHandling.Ignore, so a missing
        /// field reads as null and a null property is not serialized. Numeric fields are nullable.
        /// If PricePerSU is missing, multiplying it by a quantity yields null rather than 0, so
        /// check before arithmetic. WeightPerSU is typed as string, unlike PricePerSU, and needs
        /// parsing for numeric use. Attributes that sit on the same line as the previous property
        /// still apply to the property that follows them.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("suUOMKey", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SuUOMKey { get; set; }        [global::Newtonsoft.Json.JsonProperty("indUOMKey", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string IndUOMKey { get; set; }        [global::Newtonsoft.Json.JsonProperty("ind2SUConv", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Ind2SUConv { get; set; }        [global::Newtonsoft.Json.JsonProperty("distTempGrpKey", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistTempGrpKey { get; set; }        [global::Newtonsoft.Json.JsonProperty("detailSUGrpKey", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DetailSUGrpKey { get; set; }        [global::Newtonsoft.Json.JsonProperty("pricePerSU", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? PricePerSU { get; set; }        [global::Newtonsoft.Json.JsonProperty("currencyKey", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CurrencyKey { get; set; }        [global::Newtonsoft.Json.JsonProperty("mainSUGrpKey", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string MainSUGrpKey { get; set; }        [global::Newtonsoft.Json.JsonProperty("subSUGrpKey", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SubSUGrpKey { get; set; }        [global::Newtonsoft.Json.JsonProperty("distTransGrpKey", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistTransGrpKey { get; set; }        [global::Newtonsoft.Json.JsonProperty("custOrdGrpKey", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustOrdGrpKey { get; set; }        [global::Newtonsoft.Json.JsonProperty("sortKey", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SortKey { get; set; }        [global::Newtonsoft.Json.JsonProperty("remainBBDDays", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RemainBBDDays { get; set; }        [global::Newtonsoft.Json.JsonProperty("additionalProductInfo", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AdditionalProductInfo { get; set; }        [global::Newtonsoft.Json.JsonProperty("weightPerSU", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string WeightPerSU { get; set; }        [global::Newtonsoft.Json.JsonProperty("suKey", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SuKey { get; set; }        [global::Newtonsoft.Json.JsonProperty("displaySuKey", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DisplaySuKey { get; set; }        [global::Newtonsoft.Json.JsonProperty("suId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SuId { get; set; }        [global::Newtonsoft.Json.JsonProperty("longDescr", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }    }
}
