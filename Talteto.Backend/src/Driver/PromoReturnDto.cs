namespace Talteto.Backend.Driver
{
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class PromoReturnDto
    {
        [Newtonsoft.Json.JsonPropertyAttribute("questId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? QuestId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("shortDescr", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ShortDescr { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("longDescr", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("startRetPeriod", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? StartRetPeriod { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("endRetPeriod", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? EndRetPeriod { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("returnableGoods", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<ReturnableGoodDto> ReturnableGoods { get; set; }
    
    }
}
