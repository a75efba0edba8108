/*
 * Caches the driver's profile in the MonkeyCache file store under a key tied to the current user.
 * RefreshDriverInfo fetches it from TransportClient when online and stores it through
 * SetDriverInfo. GetDriverInfo then reads it back without any network call. A helper reads
 * embedded sample JSON resources.
 */
using System;
using System.Reflection;
using System.Threading.Tasks;
using Talteto.Backend.Driver;
using Talteto.Models.Driver;
using Talteto.Shared.Mappings;
using Talteto.Shared.Services.Driver.Interfaces;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Services.Shared.Interfaces;
using MonkeyCache.FileStore;
using Newtonsoft.Json;

namespace Talteto.Shared.Services.Driver
{
    public class DriverInfoService : IDriverInfoService
    {
        private readonly IErrorReportingService _errorReportingService;
        private readonly TransportClient _transportClient;
        private readonly IConnectivityService _connectivityService;
        private readonly IAnalyticsService _analyticsService;

        /// <summary>
        /// Per-user cache key, recomputed from Settings.UserId on each access.
        /// </summary>
        private string driverKey => Settings.UserId + "-driver-info";

        public DriverInfoService(IErrorReportingService errorReportingService, TransportClient transportClient, IConnectivityService connectivityService, IAnalyticsService analyticsService)
        {
            _errorReportingService = errorReportingService;
            _transportClient = transportClient;
            _connectivityService = connectivityService;
            _analyticsService = analyticsService;
        }

        /// <summary>
        /// Reads the embedded resource
        /// "Talteto.Shared.Services.Driver.SampleData.&lt;name&gt;.json" from the assembly holding
        /// TripService. If the resource is missing, the stream is null and the reader throws.
        /// </summary>
        private string GetSampleData(string name)
        {
            string json = string.Empty;

            using (System.IO.Stream stream = typeof(TripService).GetTypeInfo().Assembly.GetManifestResourceStream("Talteto.Shared.Services.Driver.SampleData." + name.ToString() + ".json"))
            {
                using (System.IO.StreamReader reader = new System.IO.StreamReader(stream))
                {
                    json = reader.ReadToEnd();
                }
            }

            return json;
        }

        /// <summary>
        /// Any exception from the cache read is replaced by a generic reported error, and null is
        /// returned as if nothing were cached.
        /// </summary>
        public DriverInfo GetDriverInfo()
        {
            try
            {
                if (Barrel.Current.Exists(driverKey))
                {
                    return Barrel.Current.Get<DriverInfo>(driverKey);
                }

                return null;
            }
            catch
            {
                _errorReportingService.ReportError(new Exception("Cannot get driver info."));
                return null;
            }
        }

        /// <summary>
        /// Returns null without a call when offline. When online, exceptions from the client or the
        /// mapping are not caught and reach the caller.
        /// </summary>
        public async Task<DriverInfo> RefreshDriverInfo()
        {
            if (_connectivityService.IsConnected)
            {
                var retVal = await _transportClient.Driver_GetAsync(string.Empty);
                var result = retVal.Result.ToDriverInfo();
                SetDriverInfo(result);

                return result;
            }

            return null;
        }

        /// <summary>
        /// Empties any existing entry before adding, so the new info replaces it with a 90-day
        /// expiry; a null mapping result is reported instead of cached.
        /// </summary>
        private void SetDriverInfo(DriverInfo info)
        {
            if (info != null)
            {
                if (Barrel.Current.Exists(driverKey))
                {
                    Barrel.Current.Empty(driverKey);
                }

                Barrel.Current.Add(driverKey, info, TimeSpan.FromDays(90));
            }
            else
            {
                _errorReportingService.ReportError(new Exception("Cannot cache driver info."));
            }
        }
    }
}
