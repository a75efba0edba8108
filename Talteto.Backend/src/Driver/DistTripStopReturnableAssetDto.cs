namespace Talteto.Backend.Driver
{
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DistTripStopReturnableAssetDto
    {
        [Newtonsoft.Json.JsonPropertyAttribute("distRaId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? DistRaId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("qtyToUnload", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? QtyToUnload { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("distRaKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistRaKey { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("distRaLongDescr", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistRaLongDescr { get; set; }
    
    }
}
