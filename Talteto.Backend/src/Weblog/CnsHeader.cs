/*
 * Describes a header block and the per-delivery states beneath it. CheckAndSwipeHeader only wraps
 * a CnsHeader under the "cnsHeader" key, which adds one nesting level to the JSON. CnsHeader
 * carries a type string, a sync flag, a key, a delivery date and a collection of DeliveryState
 * entries. Each DeliveryState names a delivery id and two state strings. All members are optional
 * and nullable.
 */
namespace Talteto.Backend.Weblog
{
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class CheckAndSwipeHeader 
    {
        [global::Newtonsoft.Json.JsonProperty("cnsHeader", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public CnsHeader CnsHeader { get; set; }
    
    }

}

namespace Talteto.Backend.Weblog
{
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class CnsHeader 
    {
        [global::Newtonsoft.Json.JsonProperty("cnsType", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CnsType { get; set; }

        [global::Newtonsoft.Json.JsonProperty("canBeSynced", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? CanBeSynced { get; set; }

        [global::Newtonsoft.Json.JsonProperty("clocKey", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ClocKey { get; set; }

        [global::Newtonsoft.Json.JsonProperty("deliDate", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? DeliDate { get; set; }

        [global::Newtonsoft.Json.JsonProperty("states", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public global::System.Collections.ObjectModel.ObservableCollection<DeliveryState> States { get; set; }
    
    }

}

namespace Talteto.Backend.Weblog
{
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DeliveryState 
    {
        [global::Newtonsoft.Json.JsonProperty("deliId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? DeliId { get; set; }

        [global::Newtonsoft.Json.JsonProperty("deliState", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DeliState { get; set; }

        [global::Newtonsoft.Json.JsonProperty("deliCnsState", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DeliCnsState { get; set; }
    
    }

}
