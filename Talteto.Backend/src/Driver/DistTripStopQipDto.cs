namespace Talteto.Backend.Driver
{
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DistTripStopQipDto
    {
        [Newtonsoft.Json.JsonPropertyAttribute("trxCfgQuestGrpId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? TrxCfgQuestGrpId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("trxCfgQuestKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TrxCfgQuestKey { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("longDescr", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("seq", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Seq { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("trxQuests", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<TrxQuestDto> TrxQuests { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("shortDescr", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ShortDescr { get; set; }
    
    }
}
