
namespace Talteto.Backend.Weblog
{
    using System = global::System;
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class DeliViewSU
    {
        [Newtonsoft.Json.JsonProperty("suKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SuKey { get; set; }
    
        [Newtonsoft.Json.JsonProperty("displaySuKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DisplaySuKey { get; set; }
    
        [Newtonsoft.Json.JsonProperty("longDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }
    
        [Newtonsoft.Json.JsonProperty("suUOMKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SuUOMKey { get; set; }
    
        [Newtonsoft.Json.JsonProperty("indUOMKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string IndUOMKey { get; set; }
    
        [Newtonsoft.Json.JsonProperty("ind2SUConv", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Ind2SUConv { get; set; }
    
        [Newtonsoft.Json.JsonProperty("distTempGrpKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistTempGrpKey { get; set; }
    
        [Newtonsoft.Json.JsonProperty("pricePerSU", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? PricePerSU { get; set; }
    
        [Newtonsoft.Json.JsonProperty("currencyKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CurrencyKey { get; set; }
    
        [Newtonsoft.Json.JsonProperty("sortKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SortKey { get; set; }
    
        [Newtonsoft.Json.JsonProperty("remainBBDDays", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RemainBBDDays { get; set; }
    
        [Newtonsoft.Json.JsonProperty("additionalProductInfo", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AdditionalProductInfo { get; set; }
    
        [Newtonsoft.Json.JsonProperty("weightPerSU", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string WeightPerSU { get; set; }

        public DeliViewSU()
        {
        }
    }
}
