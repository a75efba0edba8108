namespace Talteto.Backend.Weblog
{
    using System = global::System;
    /// <summary>Stop "arrival at destination / departure and cloc-employee identification" data submitted by cloc chauffeur.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class StopExecution
    {
        /// <summary>The cloc-emloyee internal key, which submitted the data</summary>
        [Newtonsoft.Json.JsonProperty("clocEmpl", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ClocEmpl { get; set; }
        
        /// <summary>The single signature of cloc-chauffeur, for the whole approval or eAccompany tour. Maximum 2000 characters</summary>
        [Newtonsoft.Json.JsonProperty("clocSignature", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ClocSignature { get; set; }
        
        /// <summary>The actual arrival date of the shipping units.</summary>
        [Newtonsoft.Json.JsonProperty("actArrivalDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? ActArrivalDate { get; set; }
        
        /// <summary>The actual departure date.</summary>
        [Newtonsoft.Json.JsonProperty("actDepartDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? ActDepartDate { get; set; }
    }

    /// <summary>Value/cash return type in delivery information</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ValueReturn
    {
        /// <summary>The ht internal Id</summary>
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? Id { get; set; }
        
        /// <summary>The ht internal value return key (transportationService/cloc-value return)</summary>
        [Newtonsoft.Json.JsonProperty("valueReturnKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ValueReturnKey { get; set; }
        
        /// <summary>The ht internal value return type key (cash-value return)</summary>
        [Newtonsoft.Json.JsonProperty("valueReturnType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ValueReturnType { get; set; }
        
        /// <summary>The scanned key identifier - only num1 is shown at cloc</summary>
        [Newtonsoft.Json.JsonProperty("scannedKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ScannedKey { get; set; }
        
        /// <summary>The returned amount. In item and free sale context name locReturnedAmount.</summary>
        [Newtonsoft.Json.JsonProperty("returnedAmount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? ReturnedAmount { get; set; }
        
        /// <summary>The key of chosen currency for ht payment.</summary>
        [Newtonsoft.Json.JsonProperty("currencyKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CurrencyKey { get; set; }
    }

    /// <summary>Distribution business centre, where a transaction was created.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DistBC
    {
        /// <summary>The internal key of the branch (HAU_HR_COFLDEPT_HAU).</summary>
        [Newtonsoft.Json.JsonProperty("distBCKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistBCKey { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ApiResponseOfPostValueReturn
    {
        /// <summary>Information about the current API is sent to the server to determine the result of the operation, such as success, error or warning.</summary>
        [Newtonsoft.Json.JsonProperty("apiReturnInfo", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ApiReturnInfo ApiReturnInfo { get; set; }
        
        /// <summary>Value/cash return type in delivery information</summary>
        [Newtonsoft.Json.JsonProperty("apiReturnObject", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public PostValueReturn ApiReturnObject { get; set; }
        
        /// <summary>Application object return from API. Successfully handled request objects are returned to this List.</summary>
        [Newtonsoft.Json.JsonProperty("apiApplicationObjectList", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.Dictionary<string, object> ApiApplicationObjectList { get; set; }
    }

    /// <summary>Product information for 'Free Order'</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ProductCatalog
    {
        /// <summary>Returns product information for 'Free Order' scenario</summary>
        [Newtonsoft.Json.JsonProperty("freeOrdProducts", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public FreeOrdProducts FreeOrdProducts { get; set; }
    }

    /// <summary>Returns product information for 'Free Order' scenario</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class FreeOrdProducts
    {
        /// <summary>cloc</summary>
        [Newtonsoft.Json.JsonProperty("cloc", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ClocBase Cloc { get; set; }
        
        /// <summary>Returns shipping unit (product/free order) data</summary>
        [Newtonsoft.Json.JsonProperty("sus", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<FreeOrdShippingUnit> Sus { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ClocBase
    {
        /// <summary>The ht internal key of the cloc (MUS_MD_CLOC_MUS).</summary>
        [Newtonsoft.Json.JsonProperty("clocKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ClocKey { get; set; }
        
        /// <summary>The long description</summary>
        [Newtonsoft.Json.JsonProperty("longDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }
    }

    /// <summary>Basic information about a shipping unit in context of the 'free order' scenario</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class FreeOrdShippingUnit
    {
        /// <summary>Indicates whether or not this Shipping Unit is part of the actual 'Free Order'. To determine whether this Shipping Unit is actually part of the current free order transaction processing, this information is required.</summary>
        [Newtonsoft.Json.JsonProperty("isInFreeOrder", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsInFreeOrder { get; set; }
        
        /// <summary>Order quantity of shipping unit. -> This is a required field in order to order a shipping unit.</summary>
        [Newtonsoft.Json.JsonProperty("ordQty", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? OrdQty { get; set; }
        
        /// <summary>Minimum order quantity in number of indiviudal units. (default: 1).</summary>
        [Newtonsoft.Json.JsonProperty("minOrdQty", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MinOrdQty { get; set; }
        
        /// <summary>Indicates that we have a Push Shipping Unit, thus it is simply pushed out of the warehouse in real time</summary>
        [Newtonsoft.Json.JsonProperty("isPushSW", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsPushSW { get; set; }
        
        /// <summary>Indicates an ROP shipping unit. Every ordered unit of this product is going to be shipped as well</summary>
        [Newtonsoft.Json.JsonProperty("isROPSW", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsROPSW { get; set; }
        
        /// <summary>Indicates whether this product can be ordered by the user or no (based on the cloc tours or ordering limits etc.)</summary>
        [Newtonsoft.Json.JsonProperty("canBeOrderedSW", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? CanBeOrderedSW { get; set; }
        
        /// <summary>The order layer quantity in number of indiviudal units.</summary>
        [Newtonsoft.Json.JsonProperty("ordLayerQty", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? OrdLayerQty { get; set; }
        
        /// <summary>The unit of measure - Order by container name - suUOMKey</summary>
        [Newtonsoft.Json.JsonProperty("suUOMKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SuUOMKey { get; set; }
        
        /// <summary>The unit of measure - Single item name - indUOMKey</summary>
        [Newtonsoft.Json.JsonProperty("indUOMKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string IndUOMKey { get; set; }
        
        /// <summary>The quantity of indUOMKey per suUOMKey (e.g. 1 Bottle per 1 Case, or 10 Piece per 1 Carton). Also named ind2SUConv if used in transaction ECs section.</summary>
        [Newtonsoft.Json.JsonProperty("ind2SUConv", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Ind2SUConv { get; set; }
        
        /// <summary>The product className</summary>
        [Newtonsoft.Json.JsonProperty("distTempGrpKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistTempGrpKey { get; set; }
        
        /// <summary>The product subClassName</summary>
        [Newtonsoft.Json.JsonProperty("detailSUGrpKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DetailSUGrpKey { get; set; }
        
        /// <summary>The price per shipping unit.</summary>
        [Newtonsoft.Json.JsonProperty("pricePerSU", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? PricePerSU { get; set; }
        
        /// <summary>The currency</summary>
        [Newtonsoft.Json.JsonProperty("currencyKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CurrencyKey { get; set; }
        
        /// <summary>The product group</summary>
        [Newtonsoft.Json.JsonProperty("mainSUGrpKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string MainSUGrpKey { get; set; }
        
        /// <summary>The product subGroup.</summary>
        [Newtonsoft.Json.JsonProperty("subSUGrpKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SubSUGrpKey { get; set; }
        
        /// <summary>The product packageType.</summary>
        [Newtonsoft.Json.JsonProperty("distTransGrpKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistTransGrpKey { get; set; }
        
        /// <summary>The product order group. (e.g. Cases, Bottles, pieces)</summary>
        [Newtonsoft.Json.JsonProperty("custOrdGrpKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustOrdGrpKey { get; set; }
        
        /// <summary>A product's sort key designated for a user interface related use.</summary>
        [Newtonsoft.Json.JsonProperty("sortKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SortKey { get; set; }
        
        /// <summary>The remaining best before date of shipping unit. same_day, 30_60, 60_90, 90_120, greater_120, default value: "-1". Required for sale from stock.</summary>
        [Newtonsoft.Json.JsonProperty("remainBBDDays", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RemainBBDDays { get; set; }
        
        /// <summary>Any additional information about the product.</summary>
        [Newtonsoft.Json.JsonProperty("additionalProductInfo", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AdditionalProductInfo { get; set; }
        
        /// <summary>Returns the weight per shipping unit.</summary>
        [Newtonsoft.Json.JsonProperty("weightPerSU", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string WeightPerSU { get; set; }
        
        /// <summary>The shipping unit key - the article number. In SUop-transaction context: Pimary key of Shipping Unit. Through this unique identifier it will be possible to create deliveryunits connected to this Shipping Unit.</summary>
        [Newtonsoft.Json.JsonProperty("suKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SuKey { get; set; }
        
        /// <summary>A specific shipping unit key for a user interface related use.</summary>
        [Newtonsoft.Json.JsonProperty("displaySuKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DisplaySuKey { get; set; }
        
        /// <summary>The shipping unit id.</summary>
        [Newtonsoft.Json.JsonProperty("suId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SuId { get; set; }
        
        /// <summary>The long description shipping unit.</summary>
        [Newtonsoft.Json.JsonProperty("longDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }
    }

    /// <summary>The ackwnoledgement request contains flags that are used to determine whether the acknowlegdement retrieval request was successfull</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class GDPRAckRetReq
    {
        /// <summary>Indicator that specifies if a ack is required or not</summary>
        [Newtonsoft.Json.JsonProperty("hasToBeAcked", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasToBeAcked { get; set; }
        
        /// <summary>The instance key of the client</summary>
        [Newtonsoft.Json.JsonProperty("deployKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DeployKey { get; set; }
        
        /// <summary>The internal unique key of the database record containing the release note/privacy statement information</summary>
        [Newtonsoft.Json.JsonProperty("releaseKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ReleaseKey { get; set; }
        
        /// <summary>The date and time (including offset from UTC) on which the acknowledgement was triggered</summary>
        [Newtonsoft.Json.JsonProperty("ackDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? AckDate { get; set; }
        
        /// <summary>The date and time (including offset from UTC) on which the release note/privacy statement was considered valid</summary>
        [Newtonsoft.Json.JsonProperty("releaseDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? ReleaseDate { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ApiResponseOfGDPRAckRetObj
    {
        /// <summary>Information about the current API is sent to the server to determine the result of the operation, such as success, error or warning.</summary>
        [Newtonsoft.Json.JsonProperty("apiReturnInfo", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ApiReturnInfo ApiReturnInfo { get; set; }
        
        /// <summary>The GDPR acknowledgement retrieval object is used to transport acknowledgement information related to privacy statements and release notes between the server and client</summary>
        [Newtonsoft.Json.JsonProperty("apiReturnObject", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public GDPRAckRetObj ApiReturnObject { get; set; }
        
        /// <summary>Application object return from API. Successfully handled request objects are returned to this List.</summary>
        [Newtonsoft.Json.JsonProperty("apiApplicationObjectList", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.Dictionary<string, object> ApiApplicationObjectList { get; set; }
    }

    /// <summary>The GDPR acknowledgement retrieval object is used to transport acknowledgement information related to privacy statements and release notes between the server and client</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class GDPRAckRetObj
    {
        /// <summary>The instance key of the client</summary>
        [Newtonsoft.Json.JsonProperty("deployKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DeployKey { get; set; }
        
        /// <summary>The internal unique key of the database record containing the release note/privacy statement information</summary>
        [Newtonsoft.Json.JsonProperty("releaseKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ReleaseKey { get; set; }
    }

    /// <summary>View model for a Local Event</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class LocalEventView
    {
        /// <summary>The Local Event data object</summary>
        [Newtonsoft.Json.JsonProperty("localEvent", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public LocalEvent LocalEvent { get; set; }
        
        /// <summary>The Local Event Cycle data object</summary>
        [Newtonsoft.Json.JsonProperty("localEventCycle", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public LocalEventCycle LocalEventCycle { get; set; }
    }

    /// <summary>Data object for a Local Event</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class LocalEvent
    {
        /// <summary>The Local Event Id</summary>
        [Newtonsoft.Json.JsonProperty("localEventId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LocalEventId { get; set; }
        
        /// <summary>The long description of the Local Event</summary>
        [Newtonsoft.Json.JsonProperty("longDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }
        
        /// <summary>The short description of the Local Event</summary>
        [Newtonsoft.Json.JsonProperty("shortDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ShortDescr { get; set; }
        
        /// <summary>The Event start date</summary>
        [Newtonsoft.Json.JsonProperty("eventStartDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? EventStartDate { get; set; }
        
        /// <summary>The Event end date</summary>
        [Newtonsoft.Json.JsonProperty("eventEndDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? EventEndDate { get; set; }
        
        /// <summary>The key of the Local Event State</summary>
        [Newtonsoft.Json.JsonProperty("stateKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string StateKey { get; set; }
        
        /// <summary>The revenue impact percentage</summary>
        [Newtonsoft.Json.JsonProperty("revenueImpactPercentage", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? RevenueImpactPercentage { get; set; }
        
        /// <summary>The actual Local Event State key</summary>
        [Newtonsoft.Json.JsonProperty("actStateKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ActStateKey { get; set; }
        
        /// <summary>The cluster key</summary>
        [Newtonsoft.Json.JsonProperty("clusterGrpKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ClusterGrpKey { get; set; }
        
        /// <summary>The category key</summary>
        [Newtonsoft.Json.JsonProperty("categoryGrpKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CategoryGrpKey { get; set; }
        
        /// <summary>The recurring event switch</summary>
        [Newtonsoft.Json.JsonProperty("recurringEventSw", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? RecurringEventSw { get; set; }
        
        /// <summary>The date of last change</summary>
        [Newtonsoft.Json.JsonProperty("dgen", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? Dgen { get; set; }
        
        /// <summary>The user who made the last change</summary>
        [Newtonsoft.Json.JsonProperty("ugen", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Ugen { get; set; }
        
        /// <summary>A calculated field which returns the amount of how often an EC has been updated.</summary>
        [Newtonsoft.Json.JsonProperty("version", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Version { get; set; }
    }

    /// <summary>The Local Event Cycle data object</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class LocalEventCycle
    {
        /// <summary>The Local Event Cycle Id</summary>
        [Newtonsoft.Json.JsonProperty("localEventCylceId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LocalEventCylceId { get; set; }
        
        /// <summary>Repeats every 'repeatDateUnit'</summary>
        [Newtonsoft.Json.JsonProperty("repeatEvery", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RepeatEvery { get; set; }
        
        /// <summary>Repeat date Unit: Day, week or Month</summary>
        [Newtonsoft.Json.JsonProperty("repeatDateUnit", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string RepeatDateUnit { get; set; }
        
        /// <summary>The Cycle either 'Date' or 'XTimes'</summary>
        [Newtonsoft.Json.JsonProperty("ends", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Ends { get; set; }
        
        /// <summary>The Cycle end date</summary>
        [Newtonsoft.Json.JsonProperty("endsOn", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? EndsOn { get; set; }
        
        /// <summary>The Cycle end amount</summary>
        [Newtonsoft.Json.JsonProperty("endsAfterXTimes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? EndsAfterXTimes { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ApiResponseOfLocalEventView
    {
        /// <summary>Information about the current API is sent to the server to determine the result of the operation, such as success, error or warning.</summary>
        [Newtonsoft.Json.JsonProperty("apiReturnInfo", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ApiReturnInfo ApiReturnInfo { get; set; }
        
        /// <summary>View model for a Local Event</summary>
        [Newtonsoft.Json.JsonProperty("apiReturnObject", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public LocalEventView ApiReturnObject { get; set; }
        
        /// <summary>Application object return from API. Successfully handled request objects are returned to this List.</summary>
        [Newtonsoft.Json.JsonProperty("apiApplicationObjectList", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.Dictionary<string, object> ApiApplicationObjectList { get; set; }
    }

    /// <summary>The lookup object contains a number of property objects that contain customer, cloc specific markets with ist stable business objects.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class LookupList
    {
        /// <summary>Caching of marketing lookup data per market (customer and company dependancy alongside with language and ccy).</summary>
        [Newtonsoft.Json.JsonProperty("stableObjects", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.Dictionary<string, System.Collections.ObjectModel.ObservableCollection<Lookup>> StableObjects { get; set; }
    }

    /// <summary>The lookup object consists of a key value pair as well as additional markets and sync aspects.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class Lookup
    {
        /// <summary>Returns a sub type if applicable.</summary>
        [Newtonsoft.Json.JsonProperty("subType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SubType { get; set; }
        
        /// <summary>Returns a key.</summary>
        [Newtonsoft.Json.JsonProperty("key", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Key { get; set; }
        
        /// <summary>Returns a value.</summary>
        [Newtonsoft.Json.JsonProperty("value", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Value { get; set; }
    }

    /// <summary>Main search data</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MasterSearch
    {
        /// <summary>The object id</summary>
        [Newtonsoft.Json.JsonProperty("objectId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ObjectId { get; set; }
        
        /// <summary>The object type</summary>
        [Newtonsoft.Json.JsonProperty("objectType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ObjectType { get; set; }
        
        /// <summary>The search string</summary>
        [Newtonsoft.Json.JsonProperty("searchText", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SearchText { get; set; }
    }

    /// <summary>Main search results</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MasterSearchDetail
    {
        /// <summary>The object id</summary>
        [Newtonsoft.Json.JsonProperty("objectId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ObjectId { get; set; }
        
        /// <summary>The object type</summary>
        [Newtonsoft.Json.JsonProperty("objectType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ObjectType { get; set; }
        
        /// <summary>The object key</summary>
        [Newtonsoft.Json.JsonProperty("objectKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ObjectKey { get; set; }
        
        /// <summary>The object description</summary>
        [Newtonsoft.Json.JsonProperty("objectDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ObjectDescr { get; set; }
        
        /// <summary>This list contains all results from the parent search</summary>
        [Newtonsoft.Json.JsonProperty("listResults", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<MasterSearchDetailResult> ListResults { get; set; }
    }

    /// <summary>Main search results - detailed</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MasterSearchDetailResult
    {
        /// <summary>The object id</summary>
        [Newtonsoft.Json.JsonProperty("resultObjectId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ResultObjectId { get; set; }
        
        /// <summary>The object type</summary>
        [Newtonsoft.Json.JsonProperty("resultObjectType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ResultObjectType { get; set; }
        
        /// <summary>The object key</summary>
        [Newtonsoft.Json.JsonProperty("resultObjectKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ResultObjectKey { get; set; }
        
        /// <summary>The object description</summary>
        [Newtonsoft.Json.JsonProperty("resultObjectDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ResultObjectDescr { get; set; }
        
        /// <summary>The status of the record</summary>
        [Newtonsoft.Json.JsonProperty("resultObjectState", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ResultObjectState { get; set; }
        
        /// <summary>The amount of items remaining, only available for delivery units</summary>
        [Newtonsoft.Json.JsonProperty("resultObjectQuantity", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? ResultObjectQuantity { get; set; }
        
        /// <summary>The unit of measurement of the quantity, only available for delivery units</summary>
        [Newtonsoft.Json.JsonProperty("resultObjectUOM", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ResultObjectUOM { get; set; }
        
        /// <summary>The delivery unit delivery date - only available for delivery units</summary>
        [Newtonsoft.Json.JsonProperty("resultObjectDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? ResultObjectDate { get; set; }
        
        /// <summary>The delivery unit type of transport - only available for delivery units</summary>
        [Newtonsoft.Json.JsonProperty("resultObjectText", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ResultObjectText { get; set; }
    }
}
