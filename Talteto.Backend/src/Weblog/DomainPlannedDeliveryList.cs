using System.Collections.ObjectModel;
using System.Net.Http;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace Talteto.Backend.Weblog
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    
    public class PlannedDeliveryList 
    {
        [JsonProperty("delis", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<PlannedDeliveryDeli> Delis { get; set; }
    }
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]

    public class PlannedDeliveryDeli
    {
        [JsonProperty("deliKey", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]

        public string DeliKey { get; set; }

        [JsonProperty("deliDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]

        public DateTime? DeliDate { get; set; }

        [JsonProperty("sumLineCount", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]

        public int? SumLineCount { get; set; }

        [JsonProperty("sumSU", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]

        public int? SumSU { get; set; }

        [JsonProperty("sumPrice", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]

        public double? SumPrice { get; set; }

        [JsonProperty("plannedDeliveries",Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]

        public System.Collections.ObjectModel.ObservableCollection<PlannedDelivery> PlannedDeliveries { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class PlannedDelivery
    {
        [JsonProperty("distOrdPropHeader", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]

        public PlannedDeliveryHeader DistOrdPropHeader { get; set; }

        [JsonProperty("distOrdPropLines", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]

        public System.Collections.ObjectModel.ObservableCollection<PlannedDeliveryLine> DistOrdPropLines { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class PlannedDeliveryHeader
    {
        [JsonProperty("plannedDeliveryId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]

        public string PlannedDeliveryId { get; set; }

        [JsonProperty("plannedDeliveryKey", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]

        public string PlannedDeliveryKey { get; set; }

        [JsonProperty("plannedDeliveryNumber", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]

        public string PlannedDeliveryNumber { get; set; }

        [JsonProperty("orderNumber", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]

        public string OrderNumber { get; set; }

        [JsonProperty("deliDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]

        public DateTime? DeliDate { get; set; }

        [JsonProperty("materialGroups", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]

        public string MaterialGroups { get; set; }

        [JsonProperty("ponor", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Ponor { get; set; }

        [JsonProperty("stateKey", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]

        public string StateKey { get; set; }

        [JsonProperty("version", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]

        public int? Version { get; set; }

        [JsonProperty("totalLineUpdates", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]

        public int? TotalLineUpdates { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class PlannedDeliveryLine
    {
        [JsonProperty("plannedDeliveryLineId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]

        public string PlannedDeliveryLineId { get; set; }

        [JsonProperty("ponor", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]

        public DateTime? Ponor { get; set; }

        [JsonProperty("ponorSentDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]

        public DateTime? PonorSentDate { get; set; }

        [JsonProperty("version", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]

        public int? Version { get; set; }

        [JsonProperty("totalUpdates", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]

        public int? TotalUpdates { get; set; }
        [JsonProperty("qtyOrd", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]

        public double? QtyOrd { get; set; }

        [JsonProperty("qtyLastRevised", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]

        public double? QtyLastRevised { get; set; }

        [JsonProperty("qtyRevised", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]

        public double? QtyRevised { get; set; }
        [JsonProperty("origin", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]

        public string Origin { get; set; }

        [JsonProperty("SU", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]

        public ShippingUnit SU { get; set; }
    }
}
