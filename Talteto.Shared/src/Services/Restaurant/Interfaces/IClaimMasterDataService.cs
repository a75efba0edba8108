using Talteto.Models.Restaurant.Claims;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Talteto.Shared.Services.Restaurant.Interfaces
{
    public interface IClaimMasterDataService
    {
        /// <summary>
        /// Gets all master data for claims creation and update
        /// </summary>
        /// <param name="clocKey">The context of the API being used</param>
        /// <param name="force">Bypass the cache</param>
        /// <returns>Claim master data wrapper object</returns>
        Task<ClaimMasterData> GetClaimsMasterData(string clocKey, bool force = false);

        /// <summary>
        /// These lookups take no clocKey or force flag, unlike GetClaimsMasterData. Types and
        /// reasons are looked up by int id.
        /// </summary>
        Task<List<ClaimCharacter>> GetClaimCharacters();

        Task<ClaimType> GetClaimType(int claimTypeId);

        Task<ClaimReason> GetClaimReason(int claimReasonId);
    }
}
