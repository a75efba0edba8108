namespace Talteto.Backend.Weblog
{
#pragma warning disable // Disable all warnings
    /// <summary>
    /// Proposal basket serializer class
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ProposalBasket 
    {
        /// <summary>
        /// Gets or sets the delis.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("delis", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<DistOrdPropDeli> Delis { get; set; }
}
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DistOrdPropDeli 
    {
        /// <summary>
        /// Gets or sets the deliKey
        /// </summary>
        [Newtonsoft.Json.JsonProperty("deliKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DeliKey { get; set; }

        [Newtonsoft.Json.JsonProperty("deliDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? DeliDate { get; set; }

        [Newtonsoft.Json.JsonProperty("sumLineCount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SumLineCount { get; set; }

        [Newtonsoft.Json.JsonProperty("sumLineCountWithQty", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SumLineCountWithQty { get; set; }

        [Newtonsoft.Json.JsonProperty("sumSU", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SumSU { get; set; }

        [Newtonsoft.Json.JsonProperty("sumPrice", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? SumPrice { get; set; }

        [Newtonsoft.Json.JsonProperty("currencyKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CurrencyKey { get; set; }

        [Newtonsoft.Json.JsonProperty("distOrdProps", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<DistOrdProp> DistOrdProps { get; set; }

        [Newtonsoft.Json.JsonProperty("sumWeight", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SumWeight { get; set; }
}
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DistOrdProp 
    {
        /// <summary>
        /// Gets or sets the distOrdPropHeader
        /// </summary>
        [Newtonsoft.Json.JsonProperty("distOrdPropHeader", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public DistOrdPropHeader DistOrdPropHeader { get; set; }
    
        [Newtonsoft.Json.JsonProperty("distOrdPropLines", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<DistOrdPropLine> DistOrdPropLines { get; set; }
}
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DistOrdPropHeader 
    {
        /// <summary>
        /// Gets or sets the distOrdPropId
        /// </summary>
        [Newtonsoft.Json.JsonProperty("distOrdPropId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DistOrdPropId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("distOrdPropKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistOrdPropKey { get; set; }

        [Newtonsoft.Json.JsonProperty("stateKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string StateKey { get; set; }

        [Newtonsoft.Json.JsonProperty("ordDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? OrdDate { get; set; }

        [Newtonsoft.Json.JsonProperty("startOrdDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? StartOrdDate { get; set; }

        [Newtonsoft.Json.JsonProperty("custOrdGrpKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustOrdGrpKey { get; set; }

        [Newtonsoft.Json.JsonProperty("version", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Version { get; set; }

        [Newtonsoft.Json.JsonProperty("canBeConfirmedSw", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CanBeConfirmedSw { get; set; }
}
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DistOrdPropLine 
    {
        /// <summary>
        /// Gets or sets the distOrdPropLineId
        /// </summary>
        [Newtonsoft.Json.JsonProperty("distOrdPropLineId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DistOrdPropLineId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("lineNo", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LineNo { get; set; }

        [Newtonsoft.Json.JsonProperty("version", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Version { get; set; }

        [Newtonsoft.Json.JsonProperty("su", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public DistOrdPropShippingUnit Su { get; set; }

        [Newtonsoft.Json.JsonProperty("stateKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string StateKey { get; set; }

        [Newtonsoft.Json.JsonProperty("qtyProposed", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? QtyProposed { get; set; }

        [Newtonsoft.Json.JsonProperty("qtyCloc", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? QtyCloc { get; set; }

        [Newtonsoft.Json.JsonProperty("qtyRuleSet", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public QtyRuleSet QtyRuleSet { get; set; }

        [Newtonsoft.Json.JsonProperty("userInfoSet", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<UserInfo> UserInfoSet { get; set; }

        [Newtonsoft.Json.JsonProperty("safetyStockCoverage", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SafetyStockCoverage { get; set; }

        [Newtonsoft.Json.JsonProperty("planDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? PlanDate { get; set; }

        [Newtonsoft.Json.JsonProperty("onhandPostDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? OnhandPostDate { get; set; }

        [Newtonsoft.Json.JsonProperty("onhand", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Onhand { get; set; }

        [Newtonsoft.Json.JsonProperty("waste", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Waste { get; set; }

        [Newtonsoft.Json.JsonProperty("usage7days", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Usage7days { get; set; }

        [Newtonsoft.Json.JsonProperty("usagePerDay", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? UsagePerDay { get; set; }

        [Newtonsoft.Json.JsonProperty("nonRecipeDrivenUsageLastMonth", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? NonRecipeDrivenUsageLastMonth { get; set; }

        [Newtonsoft.Json.JsonProperty("nonRecipeDrivenAverageUsage3Month", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? NonRecipeDrivenAverageUsage3Month { get; set; }

        [Newtonsoft.Json.JsonProperty("openQtyDeli", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? OpenQtyDeli { get; set; }

        [Newtonsoft.Json.JsonProperty("lastDeliveryDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? LastDeliveryDate { get; set; }
}
}
#pragma warning restore // Enable all warnings
