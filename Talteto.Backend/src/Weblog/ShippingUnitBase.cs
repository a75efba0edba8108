/*
 * Holds the identity of a shipping unit: a key, a separate display key, an id and a long
 * description, all optional strings. It is embedded as the "su" object of CustOrdTemplLine.
 */
namespace Talteto.Backend.Weblog
{
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ShippingUnitBase 
    {
        [global::Newtonsoft.Json.JsonProperty("suKey", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SuKey { get; set; }

        [global::Newtonsoft.Json.JsonProperty("displaySuKey", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DisplaySuKey { get; set; }

        [global::Newtonsoft.Json.JsonProperty("suId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SuId { get; set; }

        [global::Newtonsoft.Json.JsonProperty("longDescr", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }
    
    }

}
