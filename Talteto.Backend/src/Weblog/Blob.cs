using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;

namespace Talteto.Backend.Weblog
{
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
	public class Blob
	{
		[JsonProperty("fileName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public string FileName { get; set; }
	    
		[JsonProperty("base64BlobData", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public string Base64BlobData { get; set; }
	    
		[JsonProperty("sasUrl", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public string SasUrl { get; set; }
	    
		[JsonProperty("custClaimSpecId ", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public long? CustClaimSpecId_ { get; set; }
	    
		[JsonProperty("custClaimSpecVersion", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public long? CustClaimSpecVersion { get; set; }
	}
}
