using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;

namespace Talteto.Backend.Weblog
{
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
	public class CustClaimSpecUpdate
	{
		[JsonProperty("custClaimSpecId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public int? CustClaimSpecId { get; set; }
	    
		[JsonProperty("custClaimSpecKey", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public string CustClaimSpecKey { get; set; }
	    
		[JsonProperty("longDescr", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public string LongDescr { get; set; }
	    
		[JsonProperty("dataType", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public string DataType { get; set; }
	    
		[JsonProperty("specificationValue", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public string SpecificationValue { get; set; }
	}
}
