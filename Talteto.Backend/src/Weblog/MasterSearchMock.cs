namespace Talteto.Backend.Weblog
{
    #pragma warning disable // Disable all warnings
    /// <summary>
    /// Serializes an joined set of master search entities
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MasterSearchMock 
    {
        /// <summary>
        /// Gets or sets the active SUs
        /// </summary>
        [Newtonsoft.Json.JsonProperty("activeSus", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<MasterSearchActiveSUMock> ActiveSus { get; set; }
    
        /// <summary>
        /// Gets or sets the CustOrds
        /// </summary>
        [Newtonsoft.Json.JsonProperty("custOrds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<MasterSearchCustOrdMock> CustOrds { get; set; }
    
        /// <summary>
        /// Gets or sets the DistOrds
        /// </summary>
        [Newtonsoft.Json.JsonProperty("distOrds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<MasterSearchDistOrdMock> DistOrds { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MasterSearchActiveSUMock 
    {
        /// <summary>
        /// Gets or sets the objId
        /// </summary>
        [Newtonsoft.Json.JsonProperty("objId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ObjId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("suKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SuKey { get; set; }

        [Newtonsoft.Json.JsonProperty("displaySuKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DisplaySuKey { get; set; }

        [Newtonsoft.Json.JsonProperty("longDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }

        [Newtonsoft.Json.JsonProperty("custDisplayGrpKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustDisplayGrpKey { get; set; }

        [Newtonsoft.Json.JsonProperty("suUOMKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SuUOMKey { get; set; }

        [Newtonsoft.Json.JsonProperty("indUOMKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string IndUOMKey { get; set; }

        [Newtonsoft.Json.JsonProperty("ind2SuConv", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Ind2SuConv { get; set; }
}
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MasterSearchCustOrdMock
    {
        /// <summary>
        /// Gets or sets the objId
        /// </summary>
        [Newtonsoft.Json.JsonProperty("objId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ObjId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("ordKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OrdKey { get; set; }

        [Newtonsoft.Json.JsonProperty("ordDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? OrdDate { get; set; }

        [Newtonsoft.Json.JsonProperty("deliDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? DeliDate { get; set; }

        [Newtonsoft.Json.JsonProperty("custOrdGrpKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustOrdGrpKey { get; set; }

        [Newtonsoft.Json.JsonProperty("stateKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string StateKey { get; set; }
}
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MasterSearchDistOrdMock 
    {
        /// <summary>
        /// Gets or sets the objId
        /// </summary>
        [Newtonsoft.Json.JsonProperty("objId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ObjId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("ordKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OrdKey { get; set; }

        [Newtonsoft.Json.JsonProperty("ponor", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? Ponor { get; set; }

        [Newtonsoft.Json.JsonProperty("deliDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? DeliDate { get; set; }

        [Newtonsoft.Json.JsonProperty("custOrdGrpKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustOrdGrpKey { get; set; }

        [Newtonsoft.Json.JsonProperty("stateKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string StateKey { get; set; }
}
}
#pragma warning restore // Enable all warnings
