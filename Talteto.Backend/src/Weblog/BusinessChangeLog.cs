/*
 * Carries one change record as JSON. It holds an Id, a nullable date Dgen and a string Ugen. It
 * names a process and an action, and the business object, type and attribute involved. It records
 * input, old and new values, and gives a context reference by id, type and key. Apart from Id and
 * Dgen, every value is a string, so old and new values arrive as text whatever their underlying
 * kind. Every member is optional under Required.Default, and null members are left out of
 * serialized output.
 */
namespace Talteto.Backend.Weblog
{
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class BusinessChangeLog 
    {
        [global::Newtonsoft.Json.JsonProperty("id", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? Id { get; set; }

        [global::Newtonsoft.Json.JsonProperty("dgen", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? Dgen { get; set; }

        [global::Newtonsoft.Json.JsonProperty("ugen", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Ugen { get; set; }

        [global::Newtonsoft.Json.JsonProperty("process", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Process { get; set; }

        [global::Newtonsoft.Json.JsonProperty("action", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Action { get; set; }

        [global::Newtonsoft.Json.JsonProperty("busiObjId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string BusiObjId { get; set; }

        [global::Newtonsoft.Json.JsonProperty("busiObjType", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string BusiObjType { get; set; }

        [global::Newtonsoft.Json.JsonProperty("busiObjAttr", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string BusiObjAttr { get; set; }

        [global::Newtonsoft.Json.JsonProperty("inputValue", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string InputValue { get; set; }

        [global::Newtonsoft.Json.JsonProperty("oldValue", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OldValue { get; set; }

        [global::Newtonsoft.Json.JsonProperty("newValue", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string NewValue { get; set; }

        [global::Newtonsoft.Json.JsonProperty("ctxRefId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CtxRefId { get; set; }

        [global::Newtonsoft.Json.JsonProperty("ctxRefType", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CtxRefType { get; set; }

        [global::Newtonsoft.Json.JsonProperty("ctxRefKey", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CtxRefKey { get; set; }
    
    }

}
