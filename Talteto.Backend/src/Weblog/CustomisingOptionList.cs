/*
 * Carries a list of customising options, each a string key with an optional active flag and a
 * string value, read by Json.NET from API responses. Missing fields leave properties null.
 */
namespace Talteto.Backend.Weblog
{
    using System = global::System;

#pragma warning disable // Disable all warnings

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class CustomisingOptionList
    {
        /// <summary>
        /// Null, not empty, when the field is absent from the JSON.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("customisingOptions", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public global::System.Collections.ObjectModel.ObservableCollection<CustomisingOption> CustomisingOptions { get; set; }
    }

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class CustomisingOption
    {
        [global::Newtonsoft.Json.JsonProperty("customisingOptionKey", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustomisingOptionKey { get; set; }

        /// <summary>
        /// The JSON name uses upper-case SW. Json.NET falls back to a case-insensitive match on
        /// read but always writes this exact spelling.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("isActiveSW", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsActiveSW { get; set; }

        /// <summary>
        /// The value stays a string whatever it holds, so callers parse it themselves.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("customisingOptionValue", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustomisingOptionValue { get; set; }
    }
}
