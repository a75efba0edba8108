namespace Talteto.Backend.Weblog
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ActiveShippingUnit 
    {
        [Newtonsoft.Json.JsonProperty("basketOrdQty", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? BasketOrdQty { get; set; }

        [Newtonsoft.Json.JsonProperty("basketVersion", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? BasketVersion { get; set; }

        [Newtonsoft.Json.JsonProperty("isInFreeOrder", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsInFreeOrder { get; set; }

        [Newtonsoft.Json.JsonProperty("ordQty", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? OrdQty { get; set; }

        [Newtonsoft.Json.JsonProperty("latestDistOrdPropKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LatestDistOrdPropKey { get; set; }

        [Newtonsoft.Json.JsonProperty("latestDistOrdKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LatestDistOrdKey { get; set; }

        [Newtonsoft.Json.JsonProperty("latestDistDeliKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LatestDistDeliKey { get; set; }

        [Newtonsoft.Json.JsonProperty("isAsrtSW", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsAsrtSW { get; set; }

        [Newtonsoft.Json.JsonProperty("maxSUClaimQty", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? MaxSUClaimQty { get; set; }

        [Newtonsoft.Json.JsonProperty("maxIndClaimQty", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? MaxIndClaimQty { get; set; }

        [Newtonsoft.Json.JsonProperty("availablePics", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AvailablePics { get; set; }

        [Newtonsoft.Json.JsonProperty("custOrdAddSW", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? CustOrdAddSW { get; set; }

        [Newtonsoft.Json.JsonProperty("minOrdQty", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MinOrdQty { get; set; }

        [Newtonsoft.Json.JsonProperty("isPushSW", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsPushSW { get; set; }

        [Newtonsoft.Json.JsonProperty("isROPSW", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsROPSW { get; set; }

        [Newtonsoft.Json.JsonProperty("canBeOrderedSW", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? CanBeOrderedSW { get; set; }

        [Newtonsoft.Json.JsonProperty("ordLayerQty", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? OrdLayerQty { get; set; }

        [Newtonsoft.Json.JsonProperty("suUOMKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SuUOMKey { get; set; }

        [Newtonsoft.Json.JsonProperty("indUOMKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string IndUOMKey { get; set; }

        [Newtonsoft.Json.JsonProperty("ind2SUConv", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Ind2SUConv { get; set; }

        [Newtonsoft.Json.JsonProperty("distTempGrpKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistTempGrpKey { get; set; }

        [Newtonsoft.Json.JsonProperty("detailSUGrpKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DetailSUGrpKey { get; set; }

        [Newtonsoft.Json.JsonProperty("pricePerSU", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? PricePerSU { get; set; }

        [Newtonsoft.Json.JsonProperty("currencyKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CurrencyKey { get; set; }

        [Newtonsoft.Json.JsonProperty("mainSUGrpKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string MainSUGrpKey { get; set; }

        [Newtonsoft.Json.JsonProperty("subSUGrpKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SubSUGrpKey { get; set; }

        [Newtonsoft.Json.JsonProperty("distTransGrpKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistTransGrpKey { get; set; }

        [Newtonsoft.Json.JsonProperty("custOrdGrpKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustOrdGrpKey { get; set; }

        [Newtonsoft.Json.JsonProperty("sortKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SortKey { get; set; }

        [Newtonsoft.Json.JsonProperty("remainBBDDays", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RemainBBDDays { get; set; }

        [Newtonsoft.Json.JsonProperty("additionalProductInfo", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AdditionalProductInfo { get; set; }

        [Newtonsoft.Json.JsonProperty("weightPerSU", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string WeightPerSU { get; set; }

        [Newtonsoft.Json.JsonProperty("suKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SuKey { get; set; }

        [Newtonsoft.Json.JsonProperty("displaySuKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DisplaySuKey { get; set; }

        [Newtonsoft.Json.JsonProperty("suId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SuId { get; set; }

        [Newtonsoft.Json.JsonProperty("longDescr", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }

        [Newtonsoft.Json.JsonProperty("isWeightBasedSW", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsWeightBasedSW { get; set; }

    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class SettingsGroup 
    {
        [Newtonsoft.Json.JsonProperty("appSetGrpKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AppSetGrpKey { get; set; }

        [Newtonsoft.Json.JsonProperty("appSetGrpId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? AppSetGrpId { get; set; }

        [Newtonsoft.Json.JsonProperty("shortDescr", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ShortDescr { get; set; }

        [Newtonsoft.Json.JsonProperty("longDescr", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }

        [Newtonsoft.Json.JsonProperty("appSets", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<SettingBase> AppSets { get; set; }

    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class SettingBase 
    {
        [Newtonsoft.Json.JsonProperty("appSetId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? AppSetId { get; set; }

        [Newtonsoft.Json.JsonProperty("appSetKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AppSetKey { get; set; }

        [Newtonsoft.Json.JsonProperty("shortDescr", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ShortDescr { get; set; }

        [Newtonsoft.Json.JsonProperty("longDescr", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }

        [Newtonsoft.Json.JsonProperty("changeType", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ChangeType { get; set; }

        [Newtonsoft.Json.JsonProperty("appType", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AppType { get; set; }

        [Newtonsoft.Json.JsonProperty("valType", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ValType { get; set; }

    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class UserSetting 
    {
        [Newtonsoft.Json.JsonProperty("version", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Version { get; set; }

        [Newtonsoft.Json.JsonProperty("appSetId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? AppSetId { get; set; }

        [Newtonsoft.Json.JsonProperty("appSetKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AppSetKey { get; set; }

        [Newtonsoft.Json.JsonProperty("shortDescr", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ShortDescr { get; set; }

        [Newtonsoft.Json.JsonProperty("longDescr", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }

        [Newtonsoft.Json.JsonProperty("changeType", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ChangeType { get; set; }

        [Newtonsoft.Json.JsonProperty("appType", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AppType { get; set; }

        [Newtonsoft.Json.JsonProperty("valType", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ValType { get; set; }

        [Newtonsoft.Json.JsonProperty("appSetVal", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public SettingValue AppSetVal { get; set; }

        [Newtonsoft.Json.JsonProperty("dateVal", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DateVal { get; set; }

        [Newtonsoft.Json.JsonProperty("numberVal", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? NumberVal { get; set; }

        [Newtonsoft.Json.JsonProperty("textVal", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TextVal { get; set; }

        [Newtonsoft.Json.JsonProperty("dateTimeVal", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? DateTimeVal { get; set; }

    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class SettingValue 
    {
        [Newtonsoft.Json.JsonProperty("appSetValId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? AppSetValId { get; set; }

        [Newtonsoft.Json.JsonProperty("appSetValKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AppSetValKey { get; set; }

        [Newtonsoft.Json.JsonProperty("isDefault", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsDefault { get; set; }

        [Newtonsoft.Json.JsonProperty("shortDescr", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ShortDescr { get; set; }

        [Newtonsoft.Json.JsonProperty("longDescr", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }

    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ApiResponseOfListOfUserSetting 
    {
        [Newtonsoft.Json.JsonProperty("apiReturnInfo", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public ApiReturnInfo ApiReturnInfo { get; set; }

        [Newtonsoft.Json.JsonProperty("apiReturnObject", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<UserSetting> ApiReturnObject { get; set; }

        [Newtonsoft.Json.JsonProperty("apiApplicationObjectList", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.Dictionary<string, object> ApiApplicationObjectList { get; set; }

    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ApiReturnInfo 
    {
        [Newtonsoft.Json.JsonProperty("returnId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ReturnId { get; set; }

        [Newtonsoft.Json.JsonProperty("returnClass", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ReturnClass { get; set; }

        [Newtonsoft.Json.JsonProperty("returnCode", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ReturnCode { get; set; }

        [Newtonsoft.Json.JsonProperty("returnText", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ReturnText { get; set; }

        [Newtonsoft.Json.JsonProperty("returnContext", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ReturnContext { get; set; }

        [Newtonsoft.Json.JsonProperty("returnDgen", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ReturnDgen { get; set; }

    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ApiResponseOfBasketOrdHeaderWithLine 
    {
        [Newtonsoft.Json.JsonProperty("apiReturnInfo", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public ApiReturnInfo ApiReturnInfo { get; set; }

        [Newtonsoft.Json.JsonProperty("apiReturnObject", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public BasketOrdHeaderWithLine ApiReturnObject { get; set; }

        [Newtonsoft.Json.JsonProperty("apiApplicationObjectList", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.Dictionary<string, object> ApiApplicationObjectList { get; set; }

    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class BasketOrdHeaderWithLine 
    {
        [Newtonsoft.Json.JsonProperty("basketOrdLine", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public BasketOrdLine BasketOrdLine { get; set; }

        [Newtonsoft.Json.JsonProperty("lineCountWithQty", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LineCountWithQty { get; set; }

        [Newtonsoft.Json.JsonProperty("sumSU", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SumSU { get; set; }

        [Newtonsoft.Json.JsonProperty("sumPrice", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? SumPrice { get; set; }

        [Newtonsoft.Json.JsonProperty("currencyKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CurrencyKey { get; set; }

        [Newtonsoft.Json.JsonProperty("sumWeight", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SumWeight { get; set; }

    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class BasketOrdLine 
    {
        [Newtonsoft.Json.JsonProperty("suKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SuKey { get; set; }

        [Newtonsoft.Json.JsonProperty("displaySuKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DisplaySuKey { get; set; }

        [Newtonsoft.Json.JsonProperty("suId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SuId { get; set; }

        [Newtonsoft.Json.JsonProperty("qtyOrd", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? QtyOrd { get; set; }

        [Newtonsoft.Json.JsonProperty("version", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Version { get; set; }

    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class BasketOrdHeader 
    {
        [Newtonsoft.Json.JsonProperty("lineCountWithQty", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LineCountWithQty { get; set; }

        [Newtonsoft.Json.JsonProperty("sumSU", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SumSU { get; set; }

        [Newtonsoft.Json.JsonProperty("sumPrice", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? SumPrice { get; set; }

        [Newtonsoft.Json.JsonProperty("currencyKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CurrencyKey { get; set; }

        [Newtonsoft.Json.JsonProperty("sumWeight", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SumWeight { get; set; }

    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class BasketOrdDeliDatesHeader 
    {
        [Newtonsoft.Json.JsonProperty("errorBasketOrdLines", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<BasketOrdLineError> ErrorBasketOrdLines { get; set; }

        [Newtonsoft.Json.JsonProperty("deliDates", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<BasketOrdDeliDate> DeliDates { get; set; }

    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class BasketOrdLineError 
    {
        [Newtonsoft.Json.JsonProperty("qtyOrd", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? QtyOrd { get; set; }

        [Newtonsoft.Json.JsonProperty("version", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Version { get; set; }

        [Newtonsoft.Json.JsonProperty("su", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public BasketOrdShipingUnit Su { get; set; }

        [Newtonsoft.Json.JsonProperty("apiReturnInfo", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public ApiReturnInfo ApiReturnInfo { get; set; }

    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class BasketOrdDeliDate 
    {
        [Newtonsoft.Json.JsonProperty("delidate", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? Delidate { get; set; }

        [Newtonsoft.Json.JsonProperty("custOrds", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<BasketOrdCustomerOrder> CustOrds { get; set; }

    }
}
