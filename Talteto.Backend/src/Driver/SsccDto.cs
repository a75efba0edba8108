namespace Talteto.Backend.Driver
{
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class SsccDto
    {
        /// <summary>
        ///     Штрихкод агрегата
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("ssccKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SsccKey { get; set; }
    
        /// <summary>
        ///     Коллекция штрихкодов включённых в больший агрегат
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("exchangeSsccKeys", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<string> ExchangeSsccKeys { get; set; }
    
    }
}
