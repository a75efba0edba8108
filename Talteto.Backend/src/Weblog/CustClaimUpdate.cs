using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.ComponentModel.DataAnnotations;
using System.Collections.ObjectModel;

namespace Talteto.Backend.Weblog
{
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
	public class CustClaimUpdate
	{
		[JsonProperty("custClaimId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public int? CustClaimId { get; set; }
	    
		[JsonProperty("version", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public int? Version { get; set; }
	    
		[JsonProperty("custClaimSpecifications", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public ObservableCollection<CustClaimSpecUpdate> CustClaimSpecifications { get; set; }
	}
}
