using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.ComponentModel.DataAnnotations;
using System.Collections.ObjectModel;

namespace Talteto.Backend.Weblog
{
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
	public class CustClaim
	{
		[JsonProperty("custClaimId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public int? CustClaimId { get; set; }
	    
		[JsonProperty("custClaimCharacterKey", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public string CustClaimCharacterKey { get; set; }
	    
		[JsonProperty("stateKey", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public string StateKey { get; set; }
	    
		[JsonProperty("deliveryDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public DateTime? DeliveryDate { get; set; }
	    
		[JsonProperty("distDeliKey", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public string DistDeliKey { get; set; }
	    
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
	    
		[JsonProperty("creditOrDebit", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public string CreditOrDebit { get; set; }
	    
		[JsonProperty("version", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public int? Version { get; set; }
	    
		[JsonProperty("userMod", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public string UserMod { get; set; }
	    
		[JsonProperty("dateMod", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public DateTime? DateMod { get; set; }
	    
		[JsonProperty("userGen", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public string UserGen { get; set; }
	    
		[JsonProperty("prodClaimType", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public string ProdClaimType { get; set; }
	    
		[JsonProperty("dateGen", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public DateTime? DateGen { get; set; }
	    
		[JsonProperty("createDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public DateTime? CreateDate { get; set; }
	    
		[JsonProperty("transferDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public DateTime? TransferDate { get; set; }
	    
		[JsonProperty("custClaimSpecGrps", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public ObservableCollection<CustClaimSpecificationGroup> CustClaimSpecGrps { get; set; }
	}
}
