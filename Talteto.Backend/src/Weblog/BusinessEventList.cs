/*
 * Models the JSON response for a list of business events. ApiResponseOfBusinessEventList is the
 * envelope: a return-info object, the BusinessEventList payload, and an open dictionary of extra
 * objects. The payload gives two list-level dates, an EventLocation and a BusinessEvents block.
 * That block holds a count plus the collection of BusinessEvent records, each with its own dates,
 * type, descriptions and a free-form dictionary of related objects. Newtonsoft.Json fills this
 * graph from the top down, and every level is optional. Any member along the path can therefore be
 * null, and readers must check each step before descending.
 */
namespace Talteto.Backend.Weblog
{
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ApiResponseOfBusinessEventList 
    {
        [global::Newtonsoft.Json.JsonProperty("apiReturnInfo", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public ApiReturnInfo ApiReturnInfo { get; set; }

        /// <summary>
        /// ApiReturnObject is the typed payload. The envelope does no validation, so a response
        /// that carries return info but no payload still deserializes, with this property left
        /// null.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("apiReturnObject", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public BusinessEventList ApiReturnObject { get; set; }

        /// <summary>
        /// For values typed as object, Newtonsoft.Json stores primitives directly and nested JSON
        /// as JObject or JArray, so consumers must inspect or convert each entry themselves. The
        /// keys are unconstrained strings.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("apiApplicationObjectList", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public global::System.Collections.Generic.Dictionary<string, object> ApiApplicationObjectList { get; set; }
    
    }

}

namespace Talteto.Backend.Weblog
{
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class BusinessEventList 
    {
        /// <summary>
        /// StartDate and EndDate sit at list level, separate from each event's own dates. Nothing
        /// here checks their order or that the events fall between them.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("startDate", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? StartDate { get; set; }

        [global::Newtonsoft.Json.JsonProperty("endDate", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? EndDate { get; set; }

        /// <summary>
        /// EventLoc is embedded inline under "eventLoc". Its LocKey, LongDescr and LocType are
        /// optional strings.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("eventLoc", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public EventLocation EventLoc { get; set; }

        [global::Newtonsoft.Json.JsonProperty("busiEvents", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public BusinessEvents BusiEvents { get; set; }
    
    }

}

namespace Talteto.Backend.Weblog
{
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class EventLocation 
    {
        [global::Newtonsoft.Json.JsonProperty("locKey", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LocKey { get; set; }

        [global::Newtonsoft.Json.JsonProperty("longDescr", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }

        [global::Newtonsoft.Json.JsonProperty("locType", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LocType { get; set; }
    
    }

}

namespace Talteto.Backend.Weblog
{
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class BusinessEvents 
    {
        /// <summary>
        /// NumberOfEvents is sent separately from BusiEvent and is not derived from it. For
        /// example, a payload with numberOfEvents 5 and three busiEvent items deserializes exactly
        /// as given, so iteration should rely on BusiEvent.Count.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("numberOfEvents", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NumberOfEvents { get; set; }

        /// <summary>
        /// The singular JSON key "busiEvent" holds the whole array. Renaming the C# property keeps
        /// the wire format only as long as this JsonProperty name stays unchanged.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("busiEvent", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public global::System.Collections.ObjectModel.ObservableCollection<BusinessEvent> BusiEvent { get; set; }
    
    }

}

namespace Talteto.Backend.Weblog
{
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class BusinessEvent 
    {
        [global::Newtonsoft.Json.JsonProperty("id", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? Id { get; set; }

        [global::Newtonsoft.Json.JsonProperty("startDate", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? StartDate { get; set; }

        [global::Newtonsoft.Json.JsonProperty("endDate", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? EndDate { get; set; }

        /// <summary>
        /// StartDate, EndDate, EventDate and DateGen are four independent nullable dates, and this
        /// class sets no relation among them.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("eventDate", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? EventDate { get; set; }

        [global::Newtonsoft.Json.JsonProperty("eventType", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EventType { get; set; }

        [global::Newtonsoft.Json.JsonProperty("shortDescr", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ShortDescr { get; set; }

        [global::Newtonsoft.Json.JsonProperty("userGen", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string UserGen { get; set; }

        [global::Newtonsoft.Json.JsonProperty("dateGen", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? DateGen { get; set; }

        [global::Newtonsoft.Json.JsonProperty("businessObjects", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public global::System.Collections.Generic.Dictionary<string, object> BusinessObjects { get; set; }

        [global::Newtonsoft.Json.JsonProperty("eventTypeShortDescr", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EventTypeShortDescr { get; set; }

        [global::Newtonsoft.Json.JsonProperty("eventShortDescr", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EventShortDescr { get; set; }
    
    }

}
