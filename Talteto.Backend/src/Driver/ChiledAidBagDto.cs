namespace Talteto.Backend.Driver
{
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ChiledAidBagDto
    {
        [Newtonsoft.Json.JsonPropertyAttribute("custRetReqId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? CustRetReqId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("stateId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? StateId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("clocId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? ClocId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("stateKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string StateKey { get; set; }
    
        /// <summary>
        ///     Тип третбований справочник: MobileAidBagBoxReturn
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("custRetReqType", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustRetReqType { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("shortDescr", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ShortDescr { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("longDescr", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }
    
        /// <summary>
        ///     Путь до картинки такары
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("pictureUrl", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PictureUrl { get; set; }
    
        /// <summary>
        ///     Отсканированный штрихкод при регистрации возвратов
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("scannedKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ScannedKey { get; set; }
    
    }
}
