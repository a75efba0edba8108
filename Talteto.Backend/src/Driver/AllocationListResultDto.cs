namespace Talteto.Backend.Driver
{
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class AllocationListResultDto
    {
        [Newtonsoft.Json.JsonPropertyAttribute("driver", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Driver Driver { get; set; }
    
        /// <summary>
        ///     Рейсы распределенные на курьера.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("allocatedTrips", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<AllocatedTripSimpleDto> AllocatedTrips { get; set; }
    
    }
}
