using Talteto.Models.Restaurant.Claims;
using Talteto.Shared.Helpers;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Talteto.Shared.Services.Restaurant.Interfaces
{
	public interface IClaimService
	{
		/// <summary>
		/// Get all images for a given size attacthed to a specific claim
		/// </summary>
		/// <param name="size">Requested image size</param>
		/// <param name="id">Id of the claim</param>
		/// <returns></returns>
		Task<IEnumerable<ClaimImage>> GetClaimImageUrls(string size, int id);

		Task<IEnumerable<Claim>> GetClaims(bool force = false);

		Task<Claim> GetClaim(int id, bool force = false);

		/// <summary>
		/// isDraft selects a draft or a final save. Save and update both return a ServiceResult,
		/// not a bool.
		/// </summary>
		Task<ServiceResult> SaveClaim(Claim claim, bool isDraft);

		Task<ServiceResult> UpdateClaim(Claim claim, bool isDraft);

		/// <summary>
		/// Cancel is keyed by a delivery line id string, while deleting a draft needs both the
		/// claim id and the version id.
		/// </summary>
		Task<bool> CancelClaim(string distDeliLineId);

		Task<bool> DeleteDraftClaim(int claimId, int versionId);
	}
}
