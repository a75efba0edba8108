/*
 * Fetches the change log for one business object from the weblog backend and maps each entry to a
 * BusinessChangelogItem. A connectivity check gates the request. The analytics service wraps the
 * request under a fixed performance label, and a mapping extension turns each backend entry into
 * the app model. When offline, the caller gets an empty list instead of null.
 */
using Talteto.Backend.Weblog;
using Talteto.Models.Shared.BusinessChangelogs;
using System.Collections.Generic;
using System.Threading.Tasks;
using Talteto.Shared.Helpers;
using Talteto.Shared.Mappings;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Services.Shared.Interfaces;

namespace Talteto.Shared.Services
{
    public class BusinessChangeLogService : IBusinessChangeLogService
    {
        private readonly WeblogClient _weblogClient;
        private readonly IConnectivityService _connectivityService;
        private readonly IAnalyticsService _analyticsService;

        public BusinessChangeLogService(WeblogClient weblogClient, IConnectivityService connectivityService, IAnalyticsService analyticsService)
        {
            _weblogClient = weblogClient;
            _connectivityService = connectivityService;
            _analyticsService = analyticsService;
        }

        public async Task<IEnumerable<BusinessChangelogItem>> GetBusinessChangeLog(string objectId, string objectType)
        {
            var result = new List<BusinessChangelogItem>();

            if (_connectivityService.IsConnected)
            {
                // This is assigned inside the tracked lambda, so it stays null if the lambda never
                // sets it, and the null check below covers that case.
                SwaggerResponse<System.Collections.ObjectModel.ObservableCollection<BusinessChangeLog>> changeLog = null;
                await _analyticsService.TrackMethodAsync(
                    async () =>
                    {
                        // The type is lowercased before sending, so "Order" and "ORDER" produce
                        // the same request.
                        changeLog = await _weblogClient.ConnectBusinessChangeLog_GetBusinessChangeLogByBusiObjIdAsync(objectId, objectType.ToLowerInvariant());
                    },
                    "GetBusinessChangeLog_GET_GetBusinessChangeLog_Performance"
                );

                if (changeLog != null)
                    foreach (var log in changeLog.Result)
                    {
                        result.Add(log.ToBusinessChangeLogItem());
                    }
            }

            return result;
        }
    }
}
