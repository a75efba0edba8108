namespace Talteto.Backend.Weblog {
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class ApiResponseOfDeliViewSingleOrdGrp
    {
        [Newtonsoft.Json.JsonPropertyAttribute("apiReturnInfo", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public ApiReturnInfo ApiReturnInfo { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("apiReturnObject", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public DeliViewSingleOrdGrp ApiReturnObject { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("apiApplicationObjectList", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.Dictionary<string, object> ApiApplicationObjectList { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class DeliViewBlockLine
    {
        [Newtonsoft.Json.JsonPropertyAttribute("blockType", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string BlockType { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("suKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SuKey { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("displaySuKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DisplaySuKey { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("suId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SuId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("longDescr", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("qtyOrd", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<double> QtyOrd { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("qtyDeli", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<double> QtyDeli { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("qtyInvo", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<double> QtyInvo { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("uomKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string UomKey { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("deliDate", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<System.DateTime> DeliDate { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class ApiResponseOfDeliViewDeliList
    {
        [Newtonsoft.Json.JsonPropertyAttribute("apiReturnInfo", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public ApiReturnInfo ApiReturnInfo { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("apiReturnObject", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public DeliViewDeliList ApiReturnObject { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("apiApplicationObjectList", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.Dictionary<string, object> ApiApplicationObjectList { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class DeliListRa
    {
        [Newtonsoft.Json.JsonPropertyAttribute("sumPrice", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<double> SumPrice { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("sumQty", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<double> SumQty { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("currencyKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CurrencyKey { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("distRas", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<DistRa> DistRas { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class DistRa
    {
        [Newtonsoft.Json.JsonPropertyAttribute("custRaMatKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustRaMatKey { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("custRaKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustRaKey { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("custRaLongDescr", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustRaLongDescr { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("totalPrice", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<double> TotalPrice { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("pricePerRa", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<double> PricePerRa { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("currencyKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CurrencyKey { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("totalQty", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<double> TotalQty { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class DistOrdHeaderList
    {
        [Newtonsoft.Json.JsonPropertyAttribute("distOrds", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<DistOrd> DistOrds { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class DistOrd
    {
        [Newtonsoft.Json.JsonPropertyAttribute("distOrdOrdGrps", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<DistOrdOrdGrp> DistOrdOrdGrps { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("distOrdId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<int> DistOrdId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("distOrdKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistOrdKey { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("plannedDeliveryId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PlannedDeliveryId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("version", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<int> Version { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("stateKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string StateKey { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("deliveryNumber", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<long> DeliveryNumber { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("deliveryDate", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<System.DateTime> DeliveryDate { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("lineCount", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<int> LineCount { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("lineCountWithQty", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<int> LineCountWithQty { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("sumPrice", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<double> SumPrice { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("sumSU", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<double> SumSU { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("currencyKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CurrencyKey { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("ponor", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<System.DateTime> Ponor { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("sumWeight", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SumWeight { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class DistOrdOrdGrp
    {
        [Newtonsoft.Json.JsonPropertyAttribute("distOrdOrdGrpHeader", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public DistOrdOrdGrpHeader DistOrdOrdGrpHeader { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("distOrdLines", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<DistOrdLine> DistOrdLines { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class DistOrdOrdGrpHeader
    {
        [Newtonsoft.Json.JsonPropertyAttribute("distOrdId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<int> DistOrdId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("distOrdOrdGrpId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<int> DistOrdOrdGrpId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("distOrdOrdGrpKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistOrdOrdGrpKey { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("custOrdGrpKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustOrdGrpKey { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("lineCount", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<int> LineCount { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("lineCountWithQty", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<int> LineCountWithQty { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("sumPrice", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<double> SumPrice { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("sumSU", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<double> SumSU { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("currencyKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CurrencyKey { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("sumWeight", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SumWeight { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class DistOrdLine
    {
        [Newtonsoft.Json.JsonPropertyAttribute("distOrdLineId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<int> DistOrdLineId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("version", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<int> Version { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("stateKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string StateKey { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("lineNo", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<int> LineNo { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("su", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public ShippingUnit Su { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("ponor", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<System.DateTime> Ponor { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("totalUpdates", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<int> TotalUpdates { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("orderedAmount", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<double> OrderedAmount { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("lastRevisedAmount", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<double> LastRevisedAmount { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("revisedAmount", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<double> RevisedAmount { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("fixSw", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<bool> FixSw { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("ordLayerQty", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<double> OrdLayerQty { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class DistOrdLineCandidateList
    {
        [Newtonsoft.Json.JsonPropertyAttribute("distOrdLineCandidates", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<DistOrdLineCandidate> DistOrdLineCandidates { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class DistOrdLineCandidate
    {
        [Newtonsoft.Json.JsonPropertyAttribute("suKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SuKey { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("displaySuKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DisplaySuKey { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("suId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SuId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("longDescr", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("ponor", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<System.DateTime> Ponor { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("refDistOrdLineId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string RefDistOrdLineId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("qtyRuleSet", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public QtyRuleSet QtyRuleSet { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class ApiResponseOfDistOrdLine
    {
        [Newtonsoft.Json.JsonPropertyAttribute("apiReturnInfo", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public ApiReturnInfo ApiReturnInfo { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("apiReturnObject", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public DistOrdLine ApiReturnObject { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("apiApplicationObjectList", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.Dictionary<string, object> ApiApplicationObjectList { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class PostValueReturn
    {
        [Newtonsoft.Json.JsonPropertyAttribute("distTrip", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public DistTripContainer DistTrip { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("distTripStop", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public DistTripStop DistTripStop { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class DistTripContainer
    {
        [Newtonsoft.Json.JsonPropertyAttribute("wh", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Wh Wh { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("distTrip", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public DistTrip DistTrip { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("tripExecution", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public TripExecution TripExecution { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class DistTripStop
    {
        [Newtonsoft.Json.JsonPropertyAttribute("distTripStopSeq", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<int> DistTripStopSeq { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("distBusp", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public DistBusp DistBusp { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("departDate", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<System.DateTime> DepartDate { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("arrivalDate", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<System.DateTime> ArrivalDate { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("stopExecution", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public StopExecution StopExecution { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("valueReturns", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<ValueReturn> ValueReturns { get; set; }

    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class Wh
    {
        [Newtonsoft.Json.JsonPropertyAttribute("whKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string WhKey { get; set; }

    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class DistTrip
    {
        [Newtonsoft.Json.JsonPropertyAttribute("distTripKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistTripKey { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("departDate", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<System.DateTime> DepartDate { get; set; }

    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class TripExecution
    {
        [Newtonsoft.Json.JsonPropertyAttribute("driverKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DriverKey { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("truckKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TruckKey { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("trailerKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TrailerKey { get; set; }

    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class DistBusp
    {
        [Newtonsoft.Json.JsonPropertyAttribute("distBuspKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistBuspKey { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("distBuspType", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistBuspType { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("distBC", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public DistBC DistBC { get; set; }

    }
}
