using System.Collections.ObjectModel;
using System.Net.Http;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace Talteto.Backend.Weblog
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    
    public class OrdViewDeliList 
    {
        [JsonProperty("delis", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]

        public System.Collections.ObjectModel.ObservableCollection<OrdViewDeli> Delis { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    
    public class OrdViewDeli 
    {
        [JsonProperty("id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public string Id { get; set; }

        [JsonProperty("delidate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public DateTime? Delidate { get; set; }

        [JsonProperty("sumLineCountWithQty", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public int? SumLineCountWithQty { get; set; }

        [JsonProperty("sumSU", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public int? SumSU { get; set; }

        [JsonProperty("sumPrice", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public double? SumPrice { get; set; }

        [JsonProperty("currencyKey", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        
        public string CurrencyKey { get; set; }
        [JsonProperty("ordHeads", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]

        public System.Collections.ObjectModel.ObservableCollection<OrdViewOrdHead> OrdHeads { get; set; }
        [JsonProperty("reviewedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]

        public string ReviewedBy { get; set; }
        [JsonProperty("reviewedAt", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]

        public DateTime? ReviewedAt { get; set; }
        [JsonProperty("sumWeight", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]

        public string SumWeight { get; set; }
    }
}
