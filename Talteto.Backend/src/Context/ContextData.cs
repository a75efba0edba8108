namespace Talteto.Backend.Context {
    using System;
    using System.ComponentModel.DataAnnotations;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.10.67.0 (Newtonsoft.Json v9.0.0.0)")]
    public class ContextData {
        
        [Newtonsoft.Json.JsonProperty("longDescr", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }
        
        [Newtonsoft.Json.JsonProperty("ldeKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LdeKey { get; set; }
        
        [Newtonsoft.Json.JsonProperty("distKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistKey { get; set; }
        
        [Newtonsoft.Json.JsonProperty("custKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustKey { get; set; }
        
        [Newtonsoft.Json.JsonProperty("suppKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SuppKey { get; set; }
        
        [Newtonsoft.Json.JsonProperty("clocKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ClocKey { get; set; }
        
        /// <summary>
        /// DC is a data center that is serving the requests
        /// </summary>
        [Newtonsoft.Json.JsonProperty("dcKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DcKey { get; set; }
        
        [Newtonsoft.Json.JsonProperty("applKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ApplKey { get; set; }
        
        [Newtonsoft.Json.JsonProperty("envKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EnvKey { get; set; }
        
        [Newtonsoft.Json.JsonProperty("authKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AuthKey { get; set; }
        
        [Newtonsoft.Json.JsonProperty("locale", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Locale { get; set; }
        
        [Newtonsoft.Json.JsonProperty("timeZone", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TimeZone { get; set; }
        
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static ContextData FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ContextData>(data);
        }
    }
}
