using System.Collections.Generic;

namespace Talteto.Models.Restaurant.Claims
{
    /// <summary>
    /// Claim type - default reasons e.g. damaged/not delivered
    /// </summary>
    public class ClaimType
	{
		public int? TypeId { get; set; }
		public string TypeKey { get; set; }
		public string LongDescription { get; set; }
		public int? Sequence { get; set; }

		/// <summary>
		/// Outstanding claims counter only counts reasons where IsSelectable = true
		/// </summary>
		public bool? IsSelectable { get; set; }


		/// <summary>
		/// Can be returned with ClaimsService.FetchClaims or ClaimsService.FetchClaimsByTypeId
		/// </summary>
		public List<ClaimReason> ClaimReasons { get; set; } = new List<ClaimReason>();
	}
}
