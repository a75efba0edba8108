namespace Talteto.Backend.Driver
{
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class UnallocateTrip
    {
        [Newtonsoft.Json.JsonPropertyAttribute("distTrip", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public DistTripId DistTrip { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("trxTrip", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public TrxTripId TrxTrip { get; set; }
    
    }
}
