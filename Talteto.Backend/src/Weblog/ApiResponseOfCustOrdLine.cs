/*
 * Envelope with the same three fields as the CustOrd response, but its apiReturnObject is read as
 * a CustOrdLine. A field that is absent from the JSON leaves its property null.
 */
namespace Talteto.Backend.Weblog
{
    using System = global::System;

#pragma warning disable // Disable all warnings

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class ApiResponseOfCustOrdLine
    {
        [global::Newtonsoft.Json.JsonProperty("apiReturnInfo", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public ApiReturnInfo ApiReturnInfo { get; set; }

        /// <summary>
        /// If the response carries no apiReturnObject, this stays null. Callers must check it
        /// before reading any line field.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("apiReturnObject", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public CustOrdLine ApiReturnObject { get; set; }

        [global::Newtonsoft.Json.JsonProperty("apiApplicationObjectList", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public global::System.Collections.Generic.Dictionary<string, object> ApiApplicationObjectList { get; set; }


    }
}
