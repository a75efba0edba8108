namespace Talteto.Backend.Weblog
{
	using System = global::System;

	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.10.19.0 (Newtonsoft.Json v9.0.0.0)")]

	public class ResponseInfo
	{
		[Newtonsoft.Json.JsonPropertyAttribute("returnClass", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string ReturnClass { get; set; }

		[Newtonsoft.Json.JsonPropertyAttribute("returnCode", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string ReturnCode { get; set; }

		[Newtonsoft.Json.JsonPropertyAttribute("returnContext", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string ReturnContext { get; set; }

		[Newtonsoft.Json.JsonPropertyAttribute("returnDgen", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string ReturnDgen { get; set; }

		[Newtonsoft.Json.JsonPropertyAttribute("returnId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string ReturnId { get; set; }

		[Newtonsoft.Json.JsonPropertyAttribute("returnText", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string ReturnText { get; set; }

		public string ToJson()
		{
			return Newtonsoft.Json.JsonConvert.SerializeObject(this);
		}

		public static ResponseInfo FromJson(string data)
		{
			return Newtonsoft.Json.JsonConvert.DeserializeObject<ResponseInfo>(data);
		}

	}
}
