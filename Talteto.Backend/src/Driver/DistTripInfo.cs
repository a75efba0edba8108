namespace Talteto.Backend.Driver
{
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DistTripInfo
    {
        /// <summary>
        ///     Информационная сущность, предназначена для хранения простой информации о водителе.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("driver", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public DriverSimpleInfoDistEmpl Driver { get; set; }
    
        /// <summary>
        ///     Информационная сущность, предназначена для хранения информации о том распределен ли рейс на курьера.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("assignable", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public TripAssignableInfo Assignable { get; set; }
    
        /// <summary>
        ///     Информационная сущность, предназначена для хранения информации о рейсе
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("distTrip", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Trip DistTrip { get; set; }
    
    }
}
