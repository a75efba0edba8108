namespace Talteto.Backend.Weblog
{
    #pragma warning disable // Disable all warnings

    /// <summary>
    /// Distribution Ordering Propasal. Additional information for the shipping unit
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DistOrdPropShippingUnit
    {
        [Newtonsoft.Json.JsonProperty("isPushSW", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsPushSW { get; set; }

        [Newtonsoft.Json.JsonProperty("isROPSW", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsROPSW { get; set; }

        /// <summary>
        /// All Shipping Unit quantities alss stored in Independend Unit(IU)
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ordLayerQty", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? OrdLayerQty { get; set; }

        /// <summary>
        /// Shipping Unit code
        /// </summary>
        [Newtonsoft.Json.JsonProperty("suUOMKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SuUOMKey { get; set; }

        /// <summary>
        /// Independend Unit. code to stor quantity information independet of all shipping units
        /// </summary>
        [Newtonsoft.Json.JsonProperty("indUOMKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string IndUOMKey { get; set; }

        /// <summary>
        /// Conversion factor between Shipping Unit and independed Unit
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ind2SUConv", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Ind2SUConv { get; set; }

        /// <summary>
        /// Group key for the price order question
        /// </summary>
        [Newtonsoft.Json.JsonProperty("distTempGrpKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistTempGrpKey { get; set; }

        /// <summary>
        /// Displaytype of the sulayer
        /// </summary>
        [Newtonsoft.Json.JsonProperty("detailSUGrpKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DetailSUGrpKey { get; set; }

        /// <summary>
        /// Price of the Product for one Shipping unit
        /// </summary>
        [Newtonsoft.Json.JsonProperty("pricePerSU", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? PricePerSU { get; set; }

        /// <summary>
        /// Currency of the Price
        /// </summary>
        [Newtonsoft.Json.JsonProperty("currencyKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CurrencyKey { get; set; }

        /// <summary>
        /// Name of the Main Shipping Unit (SU-Layer) showed i distribution start page
        /// </summary>
        [Newtonsoft.Json.JsonProperty("mainSUGrpKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string MainSUGrpKey { get; set; }

        /// <summary>
        /// Name of the Sub Shipping Unit (SU-Layer) showend in the box and the detail page only a small gray textline under product
        /// name and one line (or sometimes two lines for unit groups) Only a sub unit
        /// </summary>
        [Newtonsoft.Json.JsonProperty("subSUGrpKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SubSUGrpKey { get; set; }

        /// <summary>
        /// Grouping key to add Products to one shipping unit
        /// </summary>
        [Newtonsoft.Json.JsonProperty("distTransGrpKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistTransGrpKey { get; set; }

        /// <summary>
        /// Unused
        /// </summary>
        [Newtonsoft.Json.JsonProperty("custOrdGrpKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustOrdGrpKey { get; set; }

        /// <summary>
        /// Unused
        /// </summary>
        [Newtonsoft.Json.JsonProperty("sortKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SortKey { get; set; }

        /// <summary>
        /// Number of Remaining Days till Best By Date
        /// </summary>
        [Newtonsoft.Json.JsonProperty("remainBBDDays", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RemainBBDDays { get; set; }

        /// <summary>
        /// Additional information for the shipping unit, special informations, for example: country of origin, quality standard
        /// </summary>
        [Newtonsoft.Json.JsonProperty("additionalProductInfo", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AdditionalProductInfo { get; set; }

        /// <summary>
        /// Weight (+ unit) of the shipping unit, only weight for the Products, the package is not calculated!
        /// </summary>
        [Newtonsoft.Json.JsonProperty("weightPerSU", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string WeightPerSU { get; set; }

        /// <summary>
        /// Short Key to reference this information to get more information from other objects
        /// </summary>
        [Newtonsoft.Json.JsonProperty("suKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SuKey { get; set; }

        /// <summary>
        /// Display code of the SU
        /// </summary>
        [Newtonsoft.Json.JsonProperty("displaySuKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DisplaySuKey { get; set; }

        /// <summary>
        /// Su Id, technical view name in Backroom
        /// </summary>
        [Newtonsoft.Json.JsonProperty("suId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SuId { get; set; }

        /// <summary>
        /// Long Description like WeblogNet Product code and unit, only used in legacy GUIs
        /// </summary>
        [Newtonsoft.Json.JsonProperty("longDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }
    }

    /// <summary>
    /// Description of transferred information data
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class UserInfo
    {
        /// <summary>
        /// Describes the category of the information. catInfoShippTerms
        /// </summary>
        [Newtonsoft.Json.JsonProperty("infoCategory", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string InfoCategory { get; set; }

        /// <summary>
        /// Describes the type of the reference key. sic. shipping group key
        /// </summary>
        [Newtonsoft.Json.JsonProperty("infoRefType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string InfoRefType { get; set; }

        /// <summary>
        /// Describes the key
        /// </summary>
        [Newtonsoft.Json.JsonProperty("infoRefKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string InfoRefKey { get; set; }
    }

    /// <summary>
    /// Order GUI, represent the listview mask of orders.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class OrdViewList
    {
        /// <summary>
        /// List of all the orders.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ordViewList", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<OrdViewHead> OrdViewList1 { get; set; }
    }

    /// <summary>
    /// The listing of an order, containing all the order group meta-information
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class OrdViewHead
    {
        /// <summary>
        /// The id of the order.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Id { get; set; }

        /// <summary>
        /// The object key of the order.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("key", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Key { get; set; }

        /// <summary>
        /// The order type .e.g: CustOrder
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ordType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OrdType { get; set; }

        /// <summary>
        /// The currency key in the order.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("currencyKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CurrencyKey { get; set; }

        /// <summary>
        /// The delivery date in the order. Only relevant in the Dist (Supply order) orders.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("deliDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? DeliDate { get; set; }

        /// <summary>
        /// The number of special lines regarding the order.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("sumLineCountWithQty", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SumLineCountWithQty { get; set; }

        /// <summary>
        /// The quantity of the unit of Transportations in the order.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("sumSU", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SumSU { get; set; }

        /// <summary>
        /// The total sum of the order.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("sumPrice", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? SumPrice { get; set; }

        /// <summary>
        /// The main deadline of the order. Only relevant in the Dist (Supply orders) orders.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ponor", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? Ponor { get; set; }

        /// <summary>
        /// The total weight of line in the order. (weight)
        /// </summary>
        [Newtonsoft.Json.JsonProperty("sumWeight", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SumWeight { get; set; }

        /// <summary>
        /// Tge groups containing the contextual meta-informations
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ordViewOrdgs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<OrdViewOrdg> OrdViewOrdgs { get; set; }
    }

    /// <summary>
    /// Order Group containing meta-information regarding an order.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class OrdViewOrdg
    {
        /// <summary>
        /// The id of the order group.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Id { get; set; }

        /// <summary>
        /// The object key of the order group.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("key", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Key { get; set; }

        /// <summary>
        /// The order type .e.g: ExtOrdg, IntOrdH
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ordType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OrdType { get; set; }

        /// <summary>
        /// The key of the parent order.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ordKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OrdKey { get; set; }

        /// <summary>
        /// The date of this order group (Only used by Distribution Orders).
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ordDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? OrdDate { get; set; }

        /// <summary>
        /// The state key of the order group.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("stateKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string StateKey { get; set; }

        /// <summary>
        /// The order group key (only customer order)
        /// </summary>
        [Newtonsoft.Json.JsonProperty("custOrdGrpKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustOrdGrpKey { get; set; }

        /// <summary>
        /// Determines if the order can be confirmed.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("canBeConfirmedSw", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? CanBeConfirmedSw { get; set; }

        /// <summary>
        /// Version of the order group.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("version", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Version { get; set; }
    }

    /// <summary>
    /// Order Proposal
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class OrderProposal
    {
        /// <summary>
        /// Distribution Ordering Proposal
        /// </summary>
        [Newtonsoft.Json.JsonProperty("distOrdProp", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public DistOrdProp DistOrdProp { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ApiResponseOfDistOrdPropLine
    {
        [Newtonsoft.Json.JsonProperty("apiReturnInfo", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ApiReturnInfo ApiReturnInfo { get; set; }

        [Newtonsoft.Json.JsonProperty("apiReturnObject", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public DistOrdPropLine ApiReturnObject { get; set; }

        [Newtonsoft.Json.JsonProperty("apiApplicationObjectList", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.Dictionary<string, object> ApiApplicationObjectList { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ApiResponseOfDistOrdProp
    {
        [Newtonsoft.Json.JsonProperty("apiReturnInfo", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ApiReturnInfo ApiReturnInfo { get; set; }

        [Newtonsoft.Json.JsonProperty("apiReturnObject", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public DistOrdProp ApiReturnObject { get; set; }

        [Newtonsoft.Json.JsonProperty("apiApplicationObjectList", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.Dictionary<string, object> ApiApplicationObjectList { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ApiResponseOfOrdViewSingleOrd
    {
        [Newtonsoft.Json.JsonProperty("apiReturnInfo", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ApiReturnInfo ApiReturnInfo { get; set; }

        [Newtonsoft.Json.JsonProperty("apiReturnObject", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public OrdViewSingleOrd ApiReturnObject { get; set; }

        [Newtonsoft.Json.JsonProperty("apiApplicationObjectList", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.Dictionary<string, object> ApiApplicationObjectList { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class OrdViewSingleOrd
    {
        [Newtonsoft.Json.JsonProperty("ordHead", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public OrdViewOrdHead OrdHead { get; set; }

        [Newtonsoft.Json.JsonProperty("custDisplayGrps", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<OrdViewCustDisplayGrp> CustDisplayGrps { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class OrdViewOrdHead
    {
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Id { get; set; }

        [Newtonsoft.Json.JsonProperty("ordId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OrdId { get; set; }

        [Newtonsoft.Json.JsonProperty("ordKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OrdKey { get; set; }

        [Newtonsoft.Json.JsonProperty("ordType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OrdType { get; set; }

        [Newtonsoft.Json.JsonProperty("stateKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string StateKey { get; set; }

        [Newtonsoft.Json.JsonProperty("viewName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ViewName { get; set; }

        [Newtonsoft.Json.JsonProperty("custOrdGrpKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustOrdGrpKey { get; set; }

        [Newtonsoft.Json.JsonProperty("version", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Version { get; set; }

        [Newtonsoft.Json.JsonProperty("sumLineCountWithQty", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SumLineCountWithQty { get; set; }

        [Newtonsoft.Json.JsonProperty("sumSu", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SumSu { get; set; }

        [Newtonsoft.Json.JsonProperty("sumPrice", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? SumPrice { get; set; }

        [Newtonsoft.Json.JsonProperty("currencyKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CurrencyKey { get; set; }

        [Newtonsoft.Json.JsonProperty("deliDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? DeliDate { get; set; }

        [Newtonsoft.Json.JsonProperty("custord", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public OrdViewCustOrdHead Custord { get; set; }

        [Newtonsoft.Json.JsonProperty("distord", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public OrdViewDistOrdHead Distord { get; set; }

        [Newtonsoft.Json.JsonProperty("reviewedBy", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ReviewedBy { get; set; }

        [Newtonsoft.Json.JsonProperty("reviewedAt", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? ReviewedAt { get; set; }

        [Newtonsoft.Json.JsonProperty("sumWeight", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SumWeight { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class OrdViewCustDisplayGrp
    {
        [Newtonsoft.Json.JsonProperty("custDisplayGrpId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustDisplayGrpId { get; set; }

        [Newtonsoft.Json.JsonProperty("ordLines", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<OrdViewOrdLine> OrdLines { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class OrdViewCustOrdHead
    {
        [Newtonsoft.Json.JsonProperty("ordDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? OrdDate { get; set; }

        [Newtonsoft.Json.JsonProperty("canBeConfirmedSw", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? CanBeConfirmedSw { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class OrdViewDistOrdHead
    {
        [Newtonsoft.Json.JsonProperty("ponor", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? Ponor { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class OrdViewOrdLine
    {
        [Newtonsoft.Json.JsonProperty("ordLineType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OrdLineType { get; set; }

        [Newtonsoft.Json.JsonProperty("ordLineId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OrdLineId { get; set; }

        [Newtonsoft.Json.JsonProperty("version", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Version { get; set; }

        [Newtonsoft.Json.JsonProperty("lineNo", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LineNo { get; set; }

        [Newtonsoft.Json.JsonProperty("stateKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string StateKey { get; set; }

        [Newtonsoft.Json.JsonProperty("origin", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Origin { get; set; }

        [Newtonsoft.Json.JsonProperty("qtyRuleSet", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public QtyRuleSet QtyRuleSet { get; set; }

        [Newtonsoft.Json.JsonProperty("su", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public OrdViewSU Su { get; set; }

        [Newtonsoft.Json.JsonProperty("custOrdLine", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public OrdViewCustOrdLine CustOrdLine { get; set; }

        [Newtonsoft.Json.JsonProperty("distOrdLine", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public OrdViewDistOrdLine DistOrdLine { get; set; }
    }
}
