using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.ComponentModel.DataAnnotations;

namespace Talteto.Backend.Weblog
{
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
	public class CustOrdLine
	{
		[JsonProperty("custOrdLineId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public string CustOrdLineId { get; set; }
	    
		[JsonProperty("custOrdLineKey", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public string CustOrdLineKey { get; set; }
	    
		[JsonProperty("version", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public int? Version { get; set; }
	    
		[JsonProperty("su", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public ShippingUnit Su { get; set; }
	    
		[JsonProperty("qtyOrd", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public double? QtyOrd { get; set; }
	    
		[JsonProperty("qtyOrdPrice", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public double? QtyOrdPrice { get; set; }
	    
		[JsonProperty("userMod", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public string UserMod { get; set; }
	    
		[JsonProperty("dateMod", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public DateTime? DateMod { get; set; }
	}
}
