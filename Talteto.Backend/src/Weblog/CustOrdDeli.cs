using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.ComponentModel.DataAnnotations;
using System.Collections.ObjectModel;

namespace Talteto.Backend.Weblog
{
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
	public class CustOrdDeli
	{
		[JsonProperty("deliKey", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public string DeliKey { get; set; }
	    
		[JsonProperty("deliDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public DateTime? DeliDate { get; set; }
	    
		[JsonProperty("sumCustOrdLineCount", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public int? SumCustOrdLineCount { get; set; }
	    
		[JsonProperty("sumSU", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public int? SumSU { get; set; }
	    
		[JsonProperty("sumPrice", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public double? SumPrice { get; set; }
	    
		[JsonProperty("custOrds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public ObservableCollection<CustOrd> CustOrds { get; set; }
	}
}
