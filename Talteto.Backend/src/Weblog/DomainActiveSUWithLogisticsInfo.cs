using System.Collections.ObjectModel;
using System.Net.Http;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace Talteto.Backend.Weblog
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    
    public class ActiveSUWithLogisticsInfo 
    {

        [JsonProperty("activeShippingUnit", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public ActiveShippingUnit ActiveShippingUnit { get; set; }

        [JsonProperty("activeSULogisticsInfos", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public System.Collections.ObjectModel.ObservableCollection<ActiveSULogisticsInfo> ActiveSULogisticsInfos { get; set; }
        
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    
    public class ActiveSULogisticsInfo 
    {

        [JsonProperty("lineType", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public string LineType { get; set; }

        [JsonProperty("headType", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public string HeadType { get; set; }

        [JsonProperty("lineId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public string LineId { get; set; }

        [JsonProperty("headId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public string HeadId { get; set; }

        [JsonProperty("headKey", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public string HeadKey { get; set; }

        [JsonProperty("deliDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public DateTime? DeliDate { get; set; }

        [JsonProperty("qty", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public double? Qty { get; set; }
        
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    
    public class CustOrdTripInfoList 
    {
        [JsonProperty("custOrdTripInfoList", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public System.Collections.ObjectModel.ObservableCollection<CustOrdTripInfo> CustOrdTripInfoList1 { get; set; }
        
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    
    public class CustOrdTripInfo 
    {

        [JsonProperty("custOrdId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public int? CustOrdId { get; set; }

        [JsonProperty("deliDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public DateTime? DeliDate { get; set; }

        [JsonProperty("ordDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public DateTime? OrdDate { get; set; }

        [JsonProperty("custOrdGrpKey", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public string CustOrdGrpKey { get; set; }
        
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    
    public class PromoQuestPromoList 
    {
        [JsonProperty("promoQuestClocs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public System.Collections.ObjectModel.ObservableCollection<PromoQuestCloc> PromoQuestClocs { get; set; } 
    }
}
