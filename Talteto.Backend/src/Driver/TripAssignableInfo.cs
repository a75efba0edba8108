namespace Talteto.Backend.Driver
{
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class TripAssignableInfo
    {
        /// <summary>
        ///     Если true, то означает, что рейс распределен на курьера.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("assignableSw", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? AssignableSw { get; set; }
    
        /// <summary>
        ///     ALLOCATED: распределен на курьера. NOT_ALLOCATED: не распределен на курьера.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("assignableInfoKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public TripAssignableInfoAssignableInfoKey? AssignableInfoKey { get; set; }
    
    }
}
