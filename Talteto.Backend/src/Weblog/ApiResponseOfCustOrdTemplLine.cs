/*
 * Response envelope whose payload is a CustOrdTemplLine, next to the shared return info and object
 * dictionary. All three members are optional on read, and a null member is omitted on write.
 */
namespace Talteto.Backend.Weblog
{
    using System = global::System;

#pragma warning disable // Disable all warnings

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class ApiResponseOfCustOrdTemplLine
    {
        [global::Newtonsoft.Json.JsonProperty("apiReturnInfo", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public ApiReturnInfo ApiReturnInfo { get; set; }

        /// <summary>
        /// A missing or null payload gives null here, not an empty CustOrdTemplLine.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("apiReturnObject", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public CustOrdTemplLine ApiReturnObject { get; set; }

        [global::Newtonsoft.Json.JsonProperty("apiApplicationObjectList", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public global::System.Collections.Generic.Dictionary<string, object> ApiApplicationObjectList { get; set; }
    }
}
