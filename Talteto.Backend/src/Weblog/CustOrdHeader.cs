using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.ComponentModel.DataAnnotations;

namespace Talteto.Backend.Weblog
{
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
	public class CustOrdHeader
	{
		[JsonProperty("custOrdId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public int? CustOrdId { get; set; }
	    
		[JsonProperty("stateKey", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public string StateKey { get; set; }
	    
		[JsonProperty("ordDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public DateTime? OrdDate { get; set; }
	    
		[JsonProperty("startOrdDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public DateTime? StartOrdDate { get; set; }
	    
		[JsonProperty("custOrdGrpKey", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public string CustOrdGrpKey { get; set; }
	    
		[JsonProperty("version", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public int? Version { get; set; }
	}
}
