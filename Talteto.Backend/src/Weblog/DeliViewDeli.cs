
namespace Talteto.Backend.Weblog
{
    using System = global::System;
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class DeliViewDeli
    {
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("deliId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DeliId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("deliKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DeliKey { get; set; }
    
        [Newtonsoft.Json.JsonProperty("stateKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string StateKey { get; set; }
    
        [Newtonsoft.Json.JsonProperty("delidate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? Delidate { get; set; }
    
        [Newtonsoft.Json.JsonProperty("transferAckDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? TransferAckDate { get; set; }
    
        [Newtonsoft.Json.JsonProperty("lastManualBooking", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? LastManualBooking { get; set; }
    
        [Newtonsoft.Json.JsonProperty("version", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Version { get; set; }
    
        [Newtonsoft.Json.JsonProperty("countBlockList", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CountBlockList { get; set; }
    
        [Newtonsoft.Json.JsonProperty("countDistRa", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CountDistRa { get; set; }
    
        [Newtonsoft.Json.JsonProperty("cameInLateSw", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? CameInLateSw { get; set; }
    
        [Newtonsoft.Json.JsonProperty("deliTimeFoundSw", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? DeliTimeFoundSw { get; set; }
    
        [Newtonsoft.Json.JsonProperty("hasBeenReopenedSw", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasBeenReopenedSw { get; set; }
    
        [Newtonsoft.Json.JsonProperty("canBeConfirmedSw", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? CanBeConfirmedSw { get; set; }
    
        [Newtonsoft.Json.JsonProperty("ordGrps", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<DeliViewOrdGrp> OrdGrps { get; set; }
    
        [Newtonsoft.Json.JsonProperty("deliReviewedAt", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? DeliReviewedAt { get; set; }
    
        [Newtonsoft.Json.JsonProperty("deliReviewedBy", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DeliReviewedBy { get; set; }
    
        [Newtonsoft.Json.JsonProperty("viewName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ViewName { get; set; }
    
        [Newtonsoft.Json.JsonProperty("actualArrivalDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? ActualArrivalDate { get; set; }
    
        [Newtonsoft.Json.JsonProperty("outdatedDeli", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? OutdatedDeli { get; set; }
    
        [Newtonsoft.Json.JsonProperty("delayEvents", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<DelayEvent> DelayEvents { get; set; }
    
        [Newtonsoft.Json.JsonProperty("punctualityRange", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public PunctualityRange PunctualityRange { get; set; }

        [Newtonsoft.Json.JsonProperty("checkSwipeState", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CheckSwipeState { get; set; }

        [Newtonsoft.Json.JsonProperty("checkSwipeDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? CheckSwipeDate { get; set; }

        [Newtonsoft.Json.JsonProperty("checkSwipeUser", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CheckSwipeUser { get; set; }

        public DeliViewDeli()
        {
        }
    }
}
