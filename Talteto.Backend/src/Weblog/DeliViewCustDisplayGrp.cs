
namespace Talteto.Backend.Weblog
{
    using System = global::System;
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class DeliViewCustDisplayGrp
    {
        [Newtonsoft.Json.JsonProperty("custDisplayGrpId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustDisplayGrpId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("deliLines", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<DeliViewDeliLine> DeliLines { get; set; }

        public DeliViewCustDisplayGrp()
        {
        }
    }
}
