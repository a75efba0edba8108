using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;

namespace Talteto.Backend.Weblog
{
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
	public class ImageData
	{
		[JsonProperty("base64Image", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public string Base64Image { get; set; }
	    
		[JsonProperty("extension", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public string Extension { get; set; }
	}
}
