
namespace Talteto.Backend.Weblog
{
    using System = global::System;
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class DeliViewSingleOrdGrp
    {
        [Newtonsoft.Json.JsonProperty("ordGrp", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public DeliViewOrdGrpExtended OrdGrp { get; set; }
    
        [Newtonsoft.Json.JsonProperty("custDisplayGrps", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<DeliViewCustDisplayGrp> CustDisplayGrps { get; set; }

        public DeliViewSingleOrdGrp()
        {
        }
    }
}
