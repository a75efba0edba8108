/*
 * Carries a quantity rule set as JSON: minimum, maximum and factor as nullable ints, plus three
 * nullable flags. No rule is applied here; the values only travel inside the CustOrdTemplLine that
 * embeds them.
 */
namespace Talteto.Backend.Weblog
{
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class QtyRuleSet 
    {
        [global::Newtonsoft.Json.JsonProperty("minQty", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MinQty { get; set; }

        [global::Newtonsoft.Json.JsonProperty("maxQty", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxQty { get; set; }

        [global::Newtonsoft.Json.JsonProperty("factor", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Factor { get; set; }

        [global::Newtonsoft.Json.JsonProperty("fixSW", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? FixSW { get; set; }

        [global::Newtonsoft.Json.JsonProperty("addSW", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? AddSW { get; set; }

        [global::Newtonsoft.Json.JsonProperty("cutSW", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? CutSW { get; set; }
    
    }

}
