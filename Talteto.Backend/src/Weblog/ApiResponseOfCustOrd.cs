/*
 * Holds one CustOrd returned by the API, along with its return info and an open dictionary, for
 * Json.NET to fill from a response body. Each member is optional, and a null member is left out
 * when the object is serialized again.
 */
namespace Talteto.Backend.Weblog
{
    using System = global::System;

#pragma warning disable // Disable all warnings

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class ApiResponseOfCustOrd
    {
        [global::Newtonsoft.Json.JsonProperty("apiReturnInfo", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public ApiReturnInfo ApiReturnInfo { get; set; }

        [global::Newtonsoft.Json.JsonProperty("apiReturnObject", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public CustOrd ApiReturnObject { get; set; }

        /// <summary>
        /// Entries are untyped. Nested JSON objects or arrays arrive as Json.NET token objects, not
        /// as typed models, so callers must convert them before use.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("apiApplicationObjectList", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public global::System.Collections.Generic.Dictionary<string, object> ApiApplicationObjectList { get; set; }


    }


}
