namespace Talteto.Backend.Driver
{
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DistTrip
    {
        /// <summary>
        ///     Уникальный ключ записи
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("aKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AKey { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("xKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string XKey { get; set; }
    
        /// <summary>
        ///     Идентификатор первого водителя
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("driver1Id", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? Driver1Id { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("driver2Id", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? Driver2Id { get; set; }
    
        /// <summary>
        ///     Идентификатор дистрибуционного сотрудника водителя 1.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("distEmployee1Id", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? DistEmployee1Id { get; set; }
    
        /// <summary>
        ///     Идентификатор дистрибуционного сотрудника водителя 2.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("distEmployee2Id", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? DistEmployee2Id { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("forwDistBuspId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? ForwDistBuspId { get; set; }
    
        /// <summary>
        ///     Дата модификации
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("dMod", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? DMod { get; set; }
    
        /// <summary>
        ///     Технический ключ записи
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("id", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? Id { get; set; }
    
    }
}
