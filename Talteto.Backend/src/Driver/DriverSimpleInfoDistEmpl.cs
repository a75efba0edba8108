namespace Talteto.Backend.Driver
{
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DriverSimpleInfoDistEmpl
    {
        /// <summary>
        ///     Дистрибуционное сотрудник
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("distEmpl", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public DistEmpl DistEmpl { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("driverId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? DriverId { get; set; }
    
        /// <summary>
        ///     Имя водителя
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("firstName", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FirstName { get; set; }
    
        /// <summary>
        ///     Фамилия водителя
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("lastName", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LastName { get; set; }
    
        /// <summary>
        ///     firstName + ' ' + lastName. Используется для поиска.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("longDescr", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }
    
        /// <summary>
        ///     справочник: INTERNAL,EXTERNAL
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("intOrExt", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string IntOrExt { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("userKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string UserKey { get; set; }
    
        /// <summary>
        ///     Пользователь
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("userId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? UserId { get; set; }
    
    }
}
