
namespace Talteto.Backend.Weblog
{
    using System = global::System;
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class DeliViewOrdGrpExtended
    {
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? Id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("deliId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DeliId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("deliDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? DeliDate { get; set; }
    
        [Newtonsoft.Json.JsonProperty("custOrdGrpKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustOrdGrpKey { get; set; }
    
        [Newtonsoft.Json.JsonProperty("deliKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DeliKey { get; set; }
    
        [Newtonsoft.Json.JsonProperty("deliVersion", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DeliVersion { get; set; }
    
        [Newtonsoft.Json.JsonProperty("deliCanBeConfirmedSw", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? DeliCanBeConfirmedSw { get; set; }
    
        [Newtonsoft.Json.JsonProperty("deliTimeFoundSw", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? DeliTimeFoundSw { get; set; }
    
        [Newtonsoft.Json.JsonProperty("viewName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ViewName { get; set; }
    
        [Newtonsoft.Json.JsonProperty("deliReviewedAt", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? DeliReviewedAt { get; set; }
    
        [Newtonsoft.Json.JsonProperty("deliReviewedBy", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DeliReviewedBy { get; set; }
    
        [Newtonsoft.Json.JsonProperty("ordgReviewedAt", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? OrdgReviewedAt { get; set; }
    
        [Newtonsoft.Json.JsonProperty("ordgReviewedBy", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OrdgReviewedBy { get; set; }

        public DeliViewOrdGrpExtended()
        {
        }
    }
}
