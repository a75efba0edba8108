using System.Collections.ObjectModel;
using System.Net.Http;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace Talteto.Backend.Weblog
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    
    public class OrdViewSU 
    {
        
        [JsonProperty("suKey", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public string SuKey { get; set; }

        [JsonProperty("displaySuKey", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public string DisplaySuKey { get; set; }

        [JsonProperty("longDescr", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public string LongDescr { get; set; }

        [JsonProperty("suUOMKey", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public string SuUOMKey { get; set; }

        [JsonProperty("indUOMKey", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public string IndUOMKey { get; set; }

        [JsonProperty("ind2SUConv", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public double? Ind2SUConv { get; set; }

        [JsonProperty("distTempGrpKey", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public string DistTempGrpKey { get; set; }

        [JsonProperty("pricePerSU", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public double? PricePerSU { get; set; }

        [JsonProperty("currencyKey", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public string CurrencyKey { get; set; }

        [JsonProperty("remainBBDDays", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public int? RemainBBDDays { get; set; }

        [JsonProperty("additionalProductInfo", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public string AdditionalProductInfo { get; set; }

        [JsonProperty("isPushSW", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public bool? IsPushSW { get; set; }

        [JsonProperty("isROPSW", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public bool? IsROPSW { get; set; }

        [JsonProperty("sortKey", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public string SortKey { get; set; }

        [JsonProperty("weightPerSU", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public string WeightPerSU { get; set; }
        
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    
    public class OrdViewCustOrdLine 
    {

        [JsonProperty("qtyProposed", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public double? QtyProposed { get; set; }

        [JsonProperty("qtyCloc", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public double? QtyCloc { get; set; }

        [JsonProperty("safetyStockCoverage", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public string SafetyStockCoverage { get; set; }

        [JsonProperty("planDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public DateTime? PlanDate { get; set; }

        [JsonProperty("onhandPostDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public DateTime? OnhandPostDate { get; set; }

        [JsonProperty("onhand", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public double? Onhand { get; set; }

        [JsonProperty("waste", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public double? Waste { get; set; }

        [JsonProperty("usage7days", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public double? Usage7days { get; set; }

        [JsonProperty("usagePerDay", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public double? UsagePerDay { get; set; }

        [JsonProperty("nRecUsageLastMonth", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public double? NRecUsageLastMonth { get; set; }

        [JsonProperty("nRecAvgUsage3Month", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public double? NRecAvgUsage3Month { get; set; }

        [JsonProperty("openQtyDeli", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public double? OpenQtyDeli { get; set; }

        [JsonProperty("lastDeliveryDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public DateTime? LastDeliveryDate { get; set; }

        [JsonProperty("userInfoSet", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public System.Collections.ObjectModel.ObservableCollection<UserInfo> UserInfoSet { get; set; }

        [JsonProperty("skuProj", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public OrdViewSkuProj SkuProj { get; set; }
        
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    
    public class OrdViewDistOrdLine 
    {

        [JsonProperty("ponor", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public DateTime? Ponor { get; set; }

        [JsonProperty("totalUpdates", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public int? TotalUpdates { get; set; }

        [JsonProperty("orderedAmount", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public double? OrderedAmount { get; set; }

        [JsonProperty("lastRevisedAmount", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public double? LastRevisedAmount { get; set; }

        [JsonProperty("revisedAmount", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public double? RevisedAmount { get; set; }
        
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    
    public class OrdViewSkuProj 
    {

        [JsonProperty("timeStamp", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public System.Collections.ObjectModel.ObservableCollection<string> TimeStamp { get; set; }

        [JsonProperty("totalDmd", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public System.Collections.ObjectModel.ObservableCollection<double> TotalDmd { get; set; }

        [JsonProperty("projOH", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public System.Collections.ObjectModel.ObservableCollection<double> ProjOH { get; set; }

        [JsonProperty("safetyStock", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public System.Collections.ObjectModel.ObservableCollection<double> SafetyStock { get; set; }

        [JsonProperty("inTransit", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public System.Collections.ObjectModel.ObservableCollection<double> InTransit { get; set; }

        [JsonProperty("qtyProp", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public System.Collections.ObjectModel.ObservableCollection<double> QtyProp { get; set; }

        [JsonProperty("gcQty", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public System.Collections.ObjectModel.ObservableCollection<int> GcQty { get; set; }
        
    }

}
