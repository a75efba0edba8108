/*
 * Keeps two things in the MonkeyCache file barrel, each under a fixed key with a 90-day expiry:
 * the list of available contexts and the user's chosen current context. The context list comes
 * from the cache unless a forced refresh can reach the backend, in which case it is fetched
 * through ContextClient and cached again. StoreCurrentContext must run before HasContext turns
 * true, and the stored context then drives ClocKey and the blob address. Two further calls ask the
 * release endpoint whether the app is released and whether a newer major version exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Talteto.Backend.Context;
using Talteto.Models.Shared.Contexts;
using Talteto.Shared.Interfaces;
using Talteto.Shared.Mappings;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Services.Shared.Interfaces;
using MonkeyCache.FileStore;
using Newtonsoft.Json;

namespace Talteto.Shared.Services
{
    public class ContextService : IContextService
    {
        private readonly ContextClient _contextClient;
        private readonly IConnectivityService _connectivityService;
        private readonly ITaltetoEnvironment _environment;
        private readonly IAnalyticsService _analyticsService;
        private readonly IErrorReportingService _errorReportingService;

        private string contextTag = "context";
        private string currentContextTag = "current-context";

        public ContextService(ContextClient contextClient, IConnectivityService connectivityService,
            ITaltetoEnvironment environment, IAnalyticsService analyticsService, IErrorReportingService errorReportingService)
        {
            _contextClient = contextClient;
            _connectivityService = connectivityService;
            _analyticsService = analyticsService;
            _errorReportingService = errorReportingService;
            _environment = environment;
        }

        /// <summary>
        /// Each read goes to the barrel and keeps no in-memory copy, so a cleared or newly stored
        /// context shows up on the next access.
        /// </summary>
        public bool HasContext => GetCurrentContext() != null;

        /// <summary>
        /// This is empty when no context is stored, and OrderService appends it to its cache keys,
        /// so those keys then end in a bare dash.
        /// </summary>
        public string ClocKey => HasContext ? GetCurrentContext().ContextData.ClocKey : string.Empty;

        public string AzureBlobAddress
        {
            get
            {
                // These fallback keys are used only when no current context is stored; a stored
                // context replaces all three.
                var ldeKey = "de";
                var distKey = "talteto";
                var custKey = "lorrevex";
                if (HasContext)
                {
                    var currentContext = GetCurrentContext();
                    ldeKey = currentContext.ContextData.LdeKey;
                    distKey = currentContext.ContextData.DistKey;
                    custKey = currentContext.ContextData.CustKey;
                }

                // The environment's format string receives the lde, dist and cust keys in that
                // order, each lowercased.
                return string.Format(_environment.BlobBaseAddress, ldeKey.ToLowerInvariant(), distKey.ToLowerInvariant(), custKey.ToLowerInvariant());
            }
        }

        public async Task<IEnumerable<ContextGroup>> GetContextAsync(string displayId, string appKey, string envKey
            , bool force = false)
        {
            // The cache is served when it exists and no refresh is forced, or when a refresh is
            // forced but the device is offline.
            if (Barrel.Current.Exists(contextTag) && force == false ||
                Barrel.Current.Exists(contextTag) && force && !_connectivityService.IsConnected)
                return Barrel.Current.Get<IEnumerable<ContextGroup>>(contextTag);

            // This is reached when the cache is missing or a forced refresh can go online. For
            // example, force=false with no cache while offline falls through to the empty list
            // below.
            if (force || !Barrel.Current.Exists(contextTag))
                if (_connectivityService.IsConnected)
                {
                    var result = await GetContextFromRemoteAsync(displayId, appKey, envKey);
                    Barrel.Current.Add(contextTag, result, TimeSpan.FromDays(90));

                    return result;
                }

            return new List<ContextGroup>();
        }

        public void ClearContexts()
        {
            Barrel.Current.Empty(contextTag);
        }

        public void ClearCurrentContext()
        {
            Barrel.Current.Empty(currentContextTag);
        }

        public void StoreCurrentContext(ContextGroup context)
        {
            // The existing entry is emptied first, so the new context replaces it with a fresh
            // 90-day expiry.
            if (Barrel.Current.Exists(currentContextTag)) Barrel.Current.Empty(currentContextTag);
            Barrel.Current.Add(currentContextTag, context, TimeSpan.FromDays(90));
        }

        public ContextGroup GetCurrentContext()
        {
            if (Barrel.Current.Exists(currentContextTag)) return Barrel.Current.Get<ContextGroup>(currentContextTag);
            return null;
        }

        public async Task<bool> AppIsAvailableForStoreAndCountry(string appIdentifier, string deployKey,
            string appState)
        {
            var response =
                await _contextClient.ReleasedObject_GetContextAsync(appIdentifier, deployKey, appState);
            // Returns true only when the first released object's ReleaseKey is "Y" in any case. A
            // null key, a null response or an empty result gives false, and exceptions from the
            // client are not caught here.
            return response != null && response.Result.Any() &&
                   response.Result.First().ReleaseKey?.ToUpperInvariant() == "Y";
        }

        public async Task<bool> IsNewMajorVersionAvailable(string appIdentifier, Version appCurrentVersion,
            string appState)
        {
            try
            {
                // The query uses the fixed deploy key "WE", and only major version numbers are
                // compared.
                var response =
                    await _contextClient.ReleasedObject_GetContextAsync(appIdentifier, "WE", appState);
                if (response != null && response.Result.Any())
                {
                    var releaseToCheck = response.Result.First();
                    if (!string.IsNullOrWhiteSpace(releaseToCheck.ReleaseKey))
                    {
                        // Only the part before the first dot counts: "3.1.0" gives 3, and with app
                        // version 2.5 the method returns true. A non-numeric part throws and is
                        // reported below, and a major of zero or less falls through to false.
                        var releaseVersion = releaseToCheck.ReleaseKey.Split('.');
                        var releaseVersionMajorString = releaseVersion.FirstOrDefault();
                        var availableMajorVersion = Convert.ToInt32(releaseVersionMajorString);
                        if (availableMajorVersion > 0) return availableMajorVersion > appCurrentVersion.Major;
                    }
                }
            }
            catch (Exception e)
            {
                _errorReportingService.ReportError(e);
            }

            return false;
        }

        private async Task<IEnumerable<ContextGroup>> GetContextFromRemoteAsync(string displayId, string appKey,
            string envKey)
        {
            // GetContextAsync checks connectivity before calling, so this throw is reached only
            // from another path or after the connection drops; nothing in this class catches it.
            if (!_connectivityService.IsConnected)
                throw new Exception("Can't receive the context due to the device is offline.");

            var response = await _contextClient.Context_GetContextAsync(displayId, appKey, envKey);
            var contextList = new List<ContextGroup>();
            if (response != null)
                foreach (var apiContextGroup in response.Result)
                    contextList.Add(apiContextGroup.ToTaltetoContextGroup());

            return contextList;
        }
    }
}
