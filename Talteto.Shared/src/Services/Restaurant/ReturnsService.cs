/*
 * Fetches, reads and changes promotional returns on a remote Weblog service, and turns the
 * service's records into the app's return models through mapping extensions. Each public method
 * goes through a connectivity check and only calls the remote client when online. When offline,
 * list methods yield empty lists and the other methods yield null. Write calls count a response as
 * successful only when its return class reads SUCCESS in any letter case. Otherwise they pass an
 * ApiManagedException to the error reporting service and return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Talteto.Backend.Weblog;
using Talteto.Models.Restaurant.Returns;
using Talteto.Shared.Helpers;
using Talteto.Shared.Mappings;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Services.Restaurant.Interfaces;
using Talteto.Shared.Services.Shared.Interfaces;

namespace Talteto.Shared.Services.Restaurant
{
    public class ReturnsService : IReturnsService
    {
        private readonly WeblogClient _weblogClient;
        private readonly IErrorReportingService _errorReportingService;
        private readonly IConnectivityService _connectivityService;
        private readonly IContextService _contextService;
        private readonly IAnalyticsService _analyticsService;

        public ReturnsService(WeblogClient weblogClient, IErrorReportingService errorReportingService, IConnectivityService connectivityService, IContextService contextService, IAnalyticsService analyticsService)
        {
            _weblogClient = weblogClient;
            _errorReportingService = errorReportingService;
            _connectivityService = connectivityService;
            _contextService = contextService;
            _analyticsService = analyticsService;
        }

        /// <summary>
        /// Hands straight off to the remote fetch, so no local or cached copy is consulted.
        /// </summary>
        public async Task<List<PromoReturn>> GetAllReturns()
        {
            return await GetReturnsFromRemote();
        }

        protected async Task<List<PromoReturn>> GetReturnsFromRemote()
        {
            var resultReturns = new List<PromoReturn>();

            if (_connectivityService.IsConnected)
            {
                var getReturnsResponse = await _weblogClient.ConnectPromoQuest_GetPromoQuestListCloudAsync("ACTUAL", "PROMORETQUEST");

                // A null response or null result falls back to an empty sequence, so an online
                // caller gets an empty list rather than null.
                foreach (var r in getReturnsResponse?.Result?.PromoQuestClocs ?? Enumerable.Empty<PromoQuestCloc>())
                {
                    var returnItem = r.ToPromoReturn();
                    resultReturns.Add(returnItem);
                }
            }

            return resultReturns;
        }

        public async Task<PromoReturnDetail> GetReturnDetails(long id)
        {
            return await GetReturnDetailsFromRemote(id);
        }

        protected async Task<PromoReturnDetail> GetReturnDetailsFromRemote(long id)
        {
            if (_connectivityService.IsConnected)
            {
                var getReturnDetailsResponse = await _weblogClient.ConnectPromoQuest_GetPromoQuestDetListCloudAsync(id);

                // Once online, a detail object is returned even when the response is null. In that
                // case its PromoReturn is null and its line list is empty, so callers must check
                // PromoReturn as well as the detail itself.
                var result = new PromoReturnDetail();
                var promoReturnLines = new List<PromoReturnLine>();

                // The null-conditional chain skips the mapping call when the response or result is
                // missing, which leaves PromoReturn null.
                result.PromoReturn = getReturnDetailsResponse?.Result?.PromoQuestCloc.ToPromoReturn();

                foreach (var l in getReturnDetailsResponse?.Result?.PromoQuestDets ?? Enumerable.Empty<PromoQuestDet>())
                {
                    var returnLine = l.ToPromoReturnLine();
                    promoReturnLines.Add(returnLine);
                }

                result.PromoReturnLines = promoReturnLines;

                return result;
            }

            return null;
        }

        public async Task<PromoReturn> SubmitReturn(long id, int version)
        {
            if (_connectivityService.IsConnected)
            {
                // Sends the id together with the caller's version of the return. On success, the
                // ApiReturnObject in the response is mapped into the returned model.
                var submitResponse = await _weblogClient.ConnectPromoQuest_PutConfirmPromoQuestCloudAsync(id, version);

                // Uppercasing makes the check ignore case, so "Success" passes. A null anywhere in
                // the chain compares unequal to "SUCCESS", so a missing response takes the error
                // path.
                if (submitResponse?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() == "SUCCESS")
                {
                    return submitResponse.Result.ApiReturnObject.ToPromoReturn();
                }

                if (submitResponse?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() != "SUCCESS")
                {
                    // The exception carries the server's ReturnText, which is null when the
                    // response or its info is missing. The Method entry tags the report with this
                    // method's name.
                    _errorReportingService.ReportError(
                        new ApiManagedException(submitResponse?.Result?.ApiReturnInfo?.ReturnText),
                        new Dictionary<string, string>
                            {{"Method", nameof(SubmitReturn)}});
                }
            }

            return null;
        }

        public async Task<PromoReturn> UpdateReturn(long id, int version, string comment = null, DateTime? pickup = null)
        {
            if (_connectivityService.IsConnected)
            {
                // A given pickup time is converted to UTC before sending, and a null pickup stays
                // null. The comment is passed through unchanged.
                var updateResponse = await _weblogClient.ConnectPromoQuest_PutPromoQuestClocCloudAsync(id, version, comment, pickup?.ToUniversalTime());

                if (updateResponse?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() == "SUCCESS")
                {
                    return updateResponse.Result.ApiReturnObject.ToPromoReturn();
                }

                if (updateResponse?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() != "SUCCESS")
                {
                    _errorReportingService.ReportError(
                        new ApiManagedException(updateResponse?.Result?.ApiReturnInfo?.ReturnText),
                        new Dictionary<string, string>
                            {{"Method", nameof(UpdateReturn)}});
                }
            }

            return null;
        }

        public async Task<IEnumerable<DateTime>> GetPickupDates(DateTime startDate, DateTime endDate, string transportGroupKey)
        {
            if (_connectivityService.IsConnected)
            {
                // Both bounds are converted to UTC for the request, and each returned date is
                // converted back to local time on the way out.
                var pickupDatesResponse =
                    await _weblogClient.ConnectPromoQuest_ConnectGetAvailablePickupDateAsync(startDate.ToUniversalTime(), endDate.ToUniversalTime(), transportGroupKey);

                // When online but the response or its result is null, this returns null. The empty
                // list is returned only in the offline case.
                return pickupDatesResponse?.Result?.Select(x => x.ToLocalTime()).ToList();
            }

            return new List<DateTime>();
        }

        public async Task<PromoReturnLine> UpdateReturnQuantity(long id, int version, double quantity, string quantityUomKey)
        {
            if (_connectivityService.IsConnected)
            {
                // The quantity goes with its unit key, and on success the result is mapped to a
                // single PromoReturnLine rather than a whole return.
                var updateResponse = await _weblogClient.ConnectPromoQuest_PutUpdatePromoQuestDetCloudAsync(id, version, quantity, quantityUomKey);

                if (updateResponse?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() == "SUCCESS")
                {
                    return updateResponse.Result.ApiReturnObject.ToPromoReturnLine();
                }

                if (updateResponse?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() != "SUCCESS")
                {
                    _errorReportingService.ReportError(
                        new ApiManagedException(updateResponse?.Result?.ApiReturnInfo?.ReturnText),
                        new Dictionary<string, string>
                            {{"Method", nameof(UpdateReturnQuantity)}});
                }
            }

            // Reached both when offline and after a reported failure, so a null result alone does
            // not tell the caller which happened.
            return null;
        }
    }
}
