namespace Talteto.Backend.Driver
{
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class AllocatedTripSimpleDto
    {
        /// <summary>
        ///     Информационная сущность, предназначена для хранения информации о рейсе на курьерской стороне.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("distTrip", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Trip DistTrip { get; set; }
    
        /// <summary>
        ///     Информационная сущность, хранит информацию о рейсе в торговой стороне.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("trxTrip", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public TrxTripDto TrxTrip { get; set; }
    
        /// <summary>
        ///     Информационная сущность, предназначена для хранения информации телефона.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("deviceInfo", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public DeviceInfo DeviceInfo { get; set; }
    
        /// <summary>
        ///     Информационная сущность, предназначена для хранения информации о приложении.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("appInfo", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public AppInfo AppInfo { get; set; }
    
    }
}
