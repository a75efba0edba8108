using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using System.Collections.ObjectModel;

namespace Talteto.Backend.Weblog
{
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
	public class CustOrd
	{
		[JsonProperty("custOrdHeader", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public CustOrdHeader CustOrdHeader { get; set; }
	    
		[JsonProperty("custOrdLines", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public ObservableCollection<CustOrdLine> CustOrdLines { get; set; }
	}
}
