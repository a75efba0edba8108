/*
 * Returns claim master data (characters, their types and those types' reasons) from the
 * MonkeyCache barrel or from the Weblog backend, and caches each download for 90 days under a tag
 * built from the current context's ClocKey. GetClaimsMasterData chooses between the cache, a
 * remote fetch and an empty object. The three public lookups each call it and then search the
 * result, so any of them may trigger a download when nothing is cached.
 */
using MonkeyCache.FileStore;
using Talteto.Backend.Weblog;
using Talteto.Models.Restaurant.Claims;
using Talteto.Shared.Mappings;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Services.Restaurant.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Talteto.Shared.Services.Shared.Interfaces;

namespace Talteto.Shared.Services.Restaurant
{
    public class ClaimMasterDataService : IClaimMasterDataService
    {
        private readonly WeblogClient _weblogClient;
        private readonly IConnectivityService _connectivityService;
        private readonly IContextService _contextService;
        private readonly IAnalyticsService _analyticsService;

        public ClaimMasterDataService(WeblogClient weblogClient, IConnectivityService connectivityService, IContextService contextService, IAnalyticsService analyticsService)
        {
            _weblogClient = weblogClient;

            _connectivityService = connectivityService;
            _contextService = contextService;
            _analyticsService = analyticsService;
        }

        public async Task<ClaimMasterData> GetClaimsMasterData(string clocKey, bool force = false)
        {
            // The tag uses the context service's ClocKey, so each context gets its own cache
            // entry.
            var masterDataTag = "claim-masterdata-" + _contextService.ClocKey;

            // The cache wins when an entry exists and the call is not forced, or when it is forced
            // but the device is offline. Example: cached, force=true and offline returns the
            // cached copy. Not cached and offline matches neither branch, so an empty
            // ClaimMasterData is returned and is not cached.
            if ((Barrel.Current.Exists(masterDataTag) && !force) || (Barrel.Current.Exists(masterDataTag) && force && !_connectivityService.IsConnected))
            {
                return Barrel.Current.Get<ClaimMasterData>(masterDataTag);
            }
            else if ((force || !Barrel.Current.Exists(masterDataTag)) && _connectivityService.IsConnected)
            {
                // This branch is reached when the call is forced or nothing is cached, and the
                // device is online. A forced call replaces the stored copy with a fresh 90-day
                // entry.
                var temp = await GetClaimsMasterDataFromRemote();

                Barrel.Current.Add(masterDataTag, temp, TimeSpan.FromDays(90));

                return temp;
            }
            return new ClaimMasterData();
        }

        private async Task<ClaimMasterData> GetClaimsMasterDataFromRemote()
        {
            ClaimMasterData claimMasterData = new ClaimMasterData();

            if (_connectivityService.IsConnected)
            {
                var response = await _weblogClient.ConnectCustClaim_GetCustClaimMasterDataAsync();

                // A null response leaves the empty object in place, and the caller still caches
                // that empty object.
                if (response != null)
                {
                    claimMasterData = response.Result.ToClaimMasterData();
                }
            }

            return claimMasterData;
        }

        public async Task<List<ClaimCharacter>> GetClaimCharacters()
        {
            return (await GetClaimsMasterData(_contextService.ClocKey)).ClaimCharacters;
        }

        public async Task<ClaimType> GetClaimType(int claimTypeId)
        {
            // Flattens the types of every character and returns the first one with a matching
            // TypeId, or null when none matches.
            return (await GetClaimsMasterData(_contextService.ClocKey)).ClaimCharacters.SelectMany(c => c.ClaimTypes).FirstOrDefault(x => x.TypeId == claimTypeId);
        }

        public async Task<ClaimReason> GetClaimReason(int claimReasonId)
        {
            // Flattens reasons across all types of all characters and returns the first one with a
            // matching ReasonId, or null.
            return (await GetClaimsMasterData(_contextService.ClocKey)).ClaimCharacters.SelectMany(c => c.ClaimTypes).SelectMany(c => c.ClaimReasons).FirstOrDefault(c => c.ReasonId == claimReasonId);
        }
    }
}
