/*
 * Holds one claim with its keys, quantities and audit stamps, plus linked reason, type, character,
 * product and delivery objects. Three computed flags build on each other. IsProductClaim comes
 * from CharacterKey and Product, HasDeliveryDate depends on IsProductClaim and DeliveryKey, and
 * IsDraftClaim comes from StateKey.
 */
using Talteto.Models.Restaurant.Deliveries;
using Talteto.Models.Shared.Products;
using System;
using System.Collections.Generic;

namespace Talteto.Models.Restaurant.Claims
{
    public class Claim
	{
		public int ClaimId { get; set; }
		public int? ClaimTypeId { get; set; }
		public int ClaimReasonId { get; set; }
		/// <summary>
		/// Not null for pickups property = TypeKey
		/// </summary>
		public string CharacterKey { get; set; }
		public string StateKey { get; set; }
		public string UomKey { get; set; }
		public string ProductClaimType { get; set; }
		public string CreditOrDebit { get; set; }
		public decimal? Quantity { get; set; }
		public bool? AssignToDelivery { get; set; }
		public bool OriginatedFromDelivery { get; set; }
		public int? Version { get; set; }
		public string UserMod { get; set; }
		public DateTime? DateMod { get; set; }
		public string UserGen { get; set; }
		public DateTime? DateGen { get; set; }
		public DateTime? CreateDate { get; set; }
		public DateTime? TransferDate { get; set; }
		public string DeliveryKey { get; set; }
		public DateTime DeliveryDate { get; set; }

		public DeliveryItem Delivery { get; set; }
		public ClaimReason Reason { get; set; }
		public ClaimType ClaimType { get; set; }
		public ClaimCharacter ClaimCharacter { get; set; }
		public Product Product { get; set; }
		/// <summary>
		/// A CharacterKey that contains "prodclaim" in any case makes this true outright.
		/// Otherwise, including a null or empty key, it is true only when Product is set and its
		/// SuId is not null. For example, "ProdClaim01" with no product gives true, while "pickup"
		/// with a null Product gives false.
		/// </summary>
		public bool IsProductClaim => string.IsNullOrEmpty(CharacterKey) || !CharacterKey.ToLowerInvariant().Contains("prodclaim")
											? Product?.SuId != null
											: true;

		/// <summary>
		/// Requires a product claim. An empty but non-null DeliveryKey still counts.
		/// </summary>
		public bool HasDeliveryDate => IsProductClaim && DeliveryKey != null;
		/// <summary>
		/// The match is exact but case-insensitive, so "Draft" and "DRAFT" qualify while "draft2"
		/// does not.
		/// </summary>
		public bool IsDraftClaim => !string.IsNullOrEmpty(StateKey) && StateKey.ToLowerInvariant() == "draft";
		/// <summary>
		/// Both lists start empty, so callers can add items without a null check.
		/// </summary>
		public List<ClaimSpecificationGroup> SpecificationGroups { get; set; } = new List<ClaimSpecificationGroup>();
		public List<ClaimImage> Images { get; set; } = new List<ClaimImage>();
	}
}
