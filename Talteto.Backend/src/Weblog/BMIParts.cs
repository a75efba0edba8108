/*
 * Defines three JSON shapes for BMI data. BMIList wraps a collection of BMI records under the
 * "bmis" key. BMI holds an id, a key, two descriptions and a type, all as strings. BMITimeBeam
 * pairs one BMI with a series of timestamps, a series of forecast quantities and a series of
 * history quantities. Newtonsoft.Json binds each property to the name in its JsonProperty
 * attribute. Because of Required.Default, any member may be missing or null. Because of
 * NullValueHandling.Ignore, nulls are dropped when writing and JSON nulls are skipped when
 * reading, so unset values stay null.
 */
namespace Talteto.Backend.Weblog
{
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class BMIList 
    {
        [global::Newtonsoft.Json.JsonProperty("bmis", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public global::System.Collections.ObjectModel.ObservableCollection<BMI> Bmis { get; set; }
    
    }

}

namespace Talteto.Backend.Weblog
{
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class BMI 
    {
        [global::Newtonsoft.Json.JsonProperty("id", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Id { get; set; }

        [global::Newtonsoft.Json.JsonProperty("bmiKey", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string BmiKey { get; set; }

        [global::Newtonsoft.Json.JsonProperty("longDescr", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }

        [global::Newtonsoft.Json.JsonProperty("shortDescr", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ShortDescr { get; set; }

        [global::Newtonsoft.Json.JsonProperty("bmiType", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string BmiType { get; set; }
    
    }

}

namespace Talteto.Backend.Weblog
{
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class BMITimeBeam 
    {
        [global::Newtonsoft.Json.JsonProperty("bmi", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public BMI Bmi { get; set; }

        [global::Newtonsoft.Json.JsonProperty("timeStamp", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public global::System.Collections.ObjectModel.ObservableCollection<string> TimeStamp { get; set; }

        [global::Newtonsoft.Json.JsonProperty("qtyFcst", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public global::System.Collections.ObjectModel.ObservableCollection<double> QtyFcst { get; set; }

        [global::Newtonsoft.Json.JsonProperty("qtyHist", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public global::System.Collections.ObjectModel.ObservableCollection<double> QtyHist { get; set; }
    
    }

}
