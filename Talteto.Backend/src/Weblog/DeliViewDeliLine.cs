
namespace Talteto.Backend.Weblog
{
    using System = global::System;
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class DeliViewDeliLine
    {
        [Newtonsoft.Json.JsonProperty("deliLineId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DeliLineId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("version", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Version { get; set; }
    
        [Newtonsoft.Json.JsonProperty("lineNo", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LineNo { get; set; }
    
        [Newtonsoft.Json.JsonProperty("stateKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string StateKey { get; set; }
    
        [Newtonsoft.Json.JsonProperty("deliveredCases", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? DeliveredCases { get; set; }
    
        [Newtonsoft.Json.JsonProperty("invoicedCases", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? InvoicedCases { get; set; }
    
        [Newtonsoft.Json.JsonProperty("orderedCases", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? OrderedCases { get; set; }
    
        [Newtonsoft.Json.JsonProperty("needsClaim", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? NeedsClaim { get; set; }
    
        [Newtonsoft.Json.JsonProperty("custClaimStateKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustClaimStateKey { get; set; }
    
        [Newtonsoft.Json.JsonProperty("su", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public DeliViewSU Su { get; set; }
    
        [Newtonsoft.Json.JsonProperty("qtyRuleSet", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public QtyRuleSet QtyRuleSet { get; set; }
    
        [Newtonsoft.Json.JsonProperty("checkSwipeState", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CheckSwipeState { get; set; }
    
        [Newtonsoft.Json.JsonProperty("checkSwipeDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? CheckSwipeDate { get; set; }
    
        [Newtonsoft.Json.JsonProperty("checkSwipeUser", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CheckSwipeUser { get; set; }
    
        [Newtonsoft.Json.JsonProperty("deliveredCasesVar", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? DeliveredCasesVar { get; set; }

        public DeliViewDeliLine()
        {
        }
    }
}
