namespace Talteto.Backend.Driver
{
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ReturnableGoodDto
    {
        [Newtonsoft.Json.JsonPropertyAttribute("promoQuestMatId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? PromoQuestMatId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("promoQuestDetId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? PromoQuestDetId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("matKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string MatKey { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("shortDescr", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ShortDescr { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("longDescr", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("qtyOrd", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? QtyOrd { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("qtyUomKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string QtyUomKey { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("qtyReturned", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? QtyReturned { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("uomKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string UomKey { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("ind2suConv", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Ind2suConv { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("indUomKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string IndUomKey { get; set; }
    
    }
}
