/*
 * Request and response shapes for customer order templates: a list wrapper, an envelope around one
 * template, a create body with only descriptions, and an update body that names a template and
 * carries its lines as CustOrdTemplLineUpdate items. Every property uses Required.Default with
 * NullValueHandling.Ignore. A missing JSON field leaves the property null, and a null property is
 * dropped from output rather than written as null. The nullable value types let code tell a field
 * that was not sent apart from zero or false.
 */
namespace Talteto.Backend.Weblog
{
    using System = global::System;

#pragma warning disable // Disable all warnings

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class CustOrdTemplList
    {
        /// <summary>
        /// Null when the JSON has no custOrdTemplates field, while an empty array gives an empty
        /// collection, so iteration needs a null check.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("custOrdTemplates", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public global::System.Collections.ObjectModel.ObservableCollection<CustOrdTempl> CustOrdTemplates { get; set; }
    }

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class ApiResponseOfCustOrdTempl
    {
        [global::Newtonsoft.Json.JsonProperty("apiReturnInfo", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public ApiReturnInfo ApiReturnInfo { get; set; }

        [global::Newtonsoft.Json.JsonProperty("apiReturnObject", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public CustOrdTempl ApiReturnObject { get; set; }

        /// <summary>
        /// Values are untyped, and nested objects come back as Json.NET tokens that need converting
        /// before use.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("apiApplicationObjectList", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public global::System.Collections.Generic.Dictionary<string, object> ApiApplicationObjectList { get; set; }
    }

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class CustOrdTemplCreate
    {
        /// <summary>
        /// A create body carries only the two descriptions, with no id or version. Leaving both
        /// null serializes to an empty JSON object.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("shortDescr", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ShortDescr { get; set; }

        [global::Newtonsoft.Json.JsonProperty("longDescr", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }
    }

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class CustOrdTemplUpdate
    {
        /// <summary>
        /// Together with Version, this names the template being changed. If it is left null,
        /// neither key is written, and the body carries no template identity.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("custOrdTemplId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CustOrdTemplId { get; set; }

        [global::Newtonsoft.Json.JsonProperty("version", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Version { get; set; }

        [global::Newtonsoft.Json.JsonProperty("shortDescr", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ShortDescr { get; set; }

        [global::Newtonsoft.Json.JsonProperty("longDescr", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }

        /// <summary>
        /// Written with Json.NET's default date handling, so the DateTimeKind of the value decides
        /// whether Z, an offset or nothing follows the time.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("lastOrdDate", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? LastOrdDate { get; set; }

        /// <summary>
        /// A null collection omits the key entirely, while an empty one writes an empty array. The
        /// two produce different JSON.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("custOrdTemplLines", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public global::System.Collections.ObjectModel.ObservableCollection<CustOrdTemplLineUpdate> CustOrdTemplLines { get; set; }
    }

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class CustOrdTemplLineUpdate
    {
        /// <summary>
        /// Identifies one template line and pairs with the line's Version, the same way as the
        /// template-level fields.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("custOrdTemplLineId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CustOrdTemplLineId { get; set; }

        [global::Newtonsoft.Json.JsonProperty("version", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Version { get; set; }

        /// <summary>
        /// The shipping unit is nested as a whole object rather than sent as a key.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("su", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public ShippingUnitBase Su { get; set; }

        /// <summary>
        /// Each line keeps two quantities, this one and ActQtyOrd below. Both are nullable doubles,
        /// so fractional amounts fit and an unset one is omitted.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("defaultQtyOrd", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? DefaultQtyOrd { get; set; }

        [global::Newtonsoft.Json.JsonProperty("longDescr", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }

        /// <summary>
        /// Nullable, so false (which is written) stays distinct from unset (which is dropped).
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("isImportantSw", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsImportantSw { get; set; }

        [global::Newtonsoft.Json.JsonProperty("actQtyOrd", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? ActQtyOrd { get; set; }

        /// <summary>
        /// Nothing here checks that Seq values are unique or contiguous across CustOrdTemplLines.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("seq", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Seq { get; set; }
    }
}
