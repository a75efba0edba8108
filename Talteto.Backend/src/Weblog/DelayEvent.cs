
namespace Talteto.Backend.Weblog
{
    using System = global::System;
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class DelayEvent
    {
        [Newtonsoft.Json.JsonProperty("delayEventId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? DelayEventId { get; set; }

        [Newtonsoft.Json.JsonProperty("delayMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? DelayMinutes { get; set; }

        [Newtonsoft.Json.JsonProperty("delayCreatedByUser", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DelayCreatedByUser { get; set; }

        [Newtonsoft.Json.JsonProperty("delayCreatedAt", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? DelayCreatedAt { get; set; }

        [Newtonsoft.Json.JsonProperty("delayEnteredInApp", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DelayEnteredInApp { get; set; }

        [Newtonsoft.Json.JsonProperty("delayInitiatedForThisStop", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? DelayInitiatedForThisStop { get; set; }

        [Newtonsoft.Json.JsonProperty("delayReason", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public DelayReason DelayReason { get; set; }

        public DelayEvent()
        {
        }
    }
}
