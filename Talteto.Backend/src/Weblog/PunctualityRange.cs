
namespace Talteto.Backend.Weblog
{
    using System = global::System;
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class PunctualityRange
    {
        [Newtonsoft.Json.JsonProperty("lowerRangeDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? LowerRangeDate { get; set; }
    
        [Newtonsoft.Json.JsonProperty("lowerRangeMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LowerRangeMinutes { get; set; }
    
        [Newtonsoft.Json.JsonProperty("upperRangeDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? UpperRangeDate { get; set; }
    
        [Newtonsoft.Json.JsonProperty("upperrangeMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? UpperrangeMinutes { get; set; }

        public PunctualityRange()
        {
        }
    }
}
