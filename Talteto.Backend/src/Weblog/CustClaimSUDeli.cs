using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.ComponentModel.DataAnnotations;

namespace Talteto.Backend.Weblog
{
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
	public class CustClaimSUDeli
	{
		[JsonProperty("distDeliLineId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public string DistDeliLineId { get; set; }
	    
		[JsonProperty("distdelikey", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public string Distdelikey { get; set; }
	    
		[JsonProperty("delidate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public DateTime? Delidate { get; set; }
	    
		[JsonProperty("suKey", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public string SuKey { get; set; }
	    
		[JsonProperty("displaySuKey", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public string DisplaySuKey { get; set; }
	    
		[JsonProperty("invoiceCases", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public double? InvoiceCases { get; set; }
	    
		[JsonProperty("invoiceUnits", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public double? InvoiceUnits { get; set; }
	}
}
