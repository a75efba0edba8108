/*
 * Fetches and records the user's GDPR acknowledgement through the weblog backend, but only while
 * the device reports connectivity. Each backend call is wrapped by the analytics service under a
 * fixed performance label. The response is captured into a local variable by the lambda and
 * checked after the tracking call returns. Offline or empty responses give null for the read and
 * false for the accept, so callers cannot tell being offline apart from having no data.
 */
namespace Talteto.Shared.Services
{
    using System.Threading.Tasks;
    using Talteto.Backend.Weblog;
    using Talteto.Models.Shared;
    using Talteto.Shared.Mappings;
    using Talteto.Shared.Services.Interfaces;
    using Talteto.Shared.Services.Shared.Interfaces;

    public class GdprService : IGdprService
    {
        private readonly WeblogClient _weblogService;
        private readonly IConnectivityService _connectivityService;
        private readonly IAnalyticsService _analyticsService;

        public GdprService(WeblogClient weblogService, IConnectivityService connectivityService, IContextService contextService, IAnalyticsService analyticsService)
        {
            _weblogService = weblogService;
            _connectivityService = connectivityService;
            _analyticsService = analyticsService;
        }

        /// <summary>
        /// Returns null when offline, when there is no response, or when the response has no
        /// Result; otherwise it maps the result with ToGdprStatement.
        /// </summary>
        public async Task<GdprStatement> GetGdprAcceptanceState()
        {
            if (_connectivityService.IsConnected)
            {
                SwaggerResponse<GDPRAckRetReq> gdprData = null;
                await _analyticsService
                    .TrackMethodAsync(
                        async () => gdprData = await _weblogService.ConnectGDPRAck_GetGDPRAckListAsync(),
                        $"GetGdprAcceptanceState_GET_ConnectGDPRAck_Performance");

                if (gdprData != null && gdprData.Result != null)
                {
                    return gdprData.Result.ToGdprStatement();
                }
            }

            return null;
        }

        public async Task<bool> AcceptGdprStatement(string deployKey, string releaseKey)
        {
            if (_connectivityService.IsConnected)
            {
                SwaggerResponse<ApiResponseOfGDPRAckRetObj> gdprData = null;
                await _analyticsService
                    .TrackMethodAsync(
                        async () => gdprData =
                            await _weblogService.ConnectGDPRAck_PostGDPRAckRetReqAsync(deployKey, releaseKey),
                        $"AcceptGdprStatement_POST_ConnectGDPRAck_Performance");

                if (gdprData != null && gdprData.Result != null)
                {
                    // Only an exact, case-sensitive "SUCCESS" counts as accepted; a missing
                    // ApiReturnInfo gives false through the null-conditional.
                    return gdprData.Result.ApiReturnInfo?.ReturnClass == "SUCCESS";
                }
            }

            return false;
        }
    }
}
