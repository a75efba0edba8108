namespace Talteto.Backend.Driver
{
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ApiResponseOfDistTrip
    {
        [Newtonsoft.Json.JsonPropertyAttribute("apiApplicationObjectList", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.Dictionary<string, object> ApiApplicationObjectList { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("apiReturnInfo", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public ResponseInfo ApiReturnInfo { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("apiReturnObject", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public DistTrip ApiReturnObject { get; set; }
    
    }
}
