using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using System.Collections.ObjectModel;

namespace Talteto.Backend.Weblog
{
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
	public class CustClaimCreate
	{
		[JsonProperty("custClaimCharacterKey", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public string CustClaimCharacterKey { get; set; }
	    
		[JsonProperty("custClaimTypeId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public int? CustClaimTypeId { get; set; }
	    
		[JsonProperty("custClaimReasonId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public int? CustClaimReasonId { get; set; }
	    
		[JsonProperty("su", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public ShippingUnitBase Su { get; set; }
	    
		[JsonProperty("claimQty", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public double? ClaimQty { get; set; }
	    
		[JsonProperty("claimUOMKey", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public string ClaimUOMKey { get; set; }
	    
		[JsonProperty("distDeliLineId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public string DistDeliLineId { get; set; }
	    
		[JsonProperty("assignToDeliSw", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public bool? AssignToDeliSw { get; set; }
	    
		[JsonProperty("custClaimSpecifications", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public ObservableCollection<CustClaimSpecCreate> CustClaimSpecifications { get; set; }
	}
}
