using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Talteto.Backend.Weblog
{
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
	public class ApiResponseOfCustClaim
	{
		[JsonProperty("apiReturnInfo", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public ApiReturnInfo ApiReturnInfo { get; set; }
	    
		[JsonProperty("apiReturnObject", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public CustClaim ApiReturnObject { get; set; }
	    
		[JsonProperty("apiApplicationObjectList", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public Dictionary<string, object> ApiApplicationObjectList { get; set; }
	}
}
