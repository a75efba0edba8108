/*
 * Fetches delivery data from the Weblog backend client and turns each response item into an app
 * model through mapping extensions such as ToDelivery, ToTripInfo and ToDeliveryDetail. Every
 * public method checks the connectivity service first. When offline it skips the backend and
 * returns an empty collection, an empty object, a failure tuple or null, depending on the method.
 * The current and history delivery lists are also cached in the MonkeyCache file-store barrel for
 * one day, under keys that include the context's ClocKey, so each context keeps its own cached
 * lists. Accepting a delivery and updating a line report non-success replies to the error
 * reporting service and return a success flag alongside their payload.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Talteto.Backend.Weblog;
using Talteto.Models.Restaurant.Deliveries;
using Talteto.Shared.Helpers;
using Talteto.Shared.Mappings;
using Talteto.Shared.Services.Restaurant.Interfaces;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Services.Shared.Interfaces;
using MonkeyCache.FileStore;

namespace Talteto.Shared.Services
{
    public class DeliveryService : IDeliveryService
    {
        private readonly WeblogClient _weblogService;
        private readonly IConnectivityService _connectivityService;
        private readonly IContextService _contextService;
        private readonly IAnalyticsService _analyticsService;
        private readonly Talteto.Shared.Services.Interfaces.IErrorReportingService _errorReportingService;

        public DeliveryService(WeblogClient weblogService, IConnectivityService connectivityService, Talteto.Shared.Services.Interfaces.IErrorReportingService errorReportingService, IContextService contextService, IAnalyticsService analyticsService)
        {
            _weblogService = weblogService;
            _connectivityService = connectivityService;
            _contextService = contextService;
            _analyticsService = analyticsService;
            _errorReportingService = errorReportingService;
        }

        /// <summary>
        /// Returns the deliveries linked to the product claim identified by suKey, in the order the
        /// backend lists them. The result is an empty list when offline or when the response is
        /// null.
        /// </summary>
        public async Task<IEnumerable<DeliveryItem>> GetDeliveriesForProductClaim(string suKey)
        {
            var deliveryItems = new List<DeliveryItem>();
            if (_connectivityService.IsConnected)
            {
                //Now get the Delis
                var loadDelisResponse = await _weblogService.ConnectCustClaim_GetSUDeliListAsync(suKey);
                if (loadDelisResponse != null)
                {
                    if (loadDelisResponse.Result.CustClaimSUDelis.Any())
                    {
                        foreach (var item in loadDelisResponse.Result.CustClaimSUDelis)
                        {
                            deliveryItems.Add(item.ToDelivery());
                        }
                    }
                }
            }

            return deliveryItems;
        }

        /// <summary>
        /// Works the same way as GetDeliveriesForProductClaim, but reads CustOrdTripInfoList1 from
        /// the product deliveries call and maps each entry to a TripInfo.
        /// </summary>
        public async Task<IEnumerable<TripInfo>> GetDeliveriesForProduct(string suKey)
        {
            var deliveryItems = new List<TripInfo>();
            if (_connectivityService.IsConnected)
            {
                //Now get the Delis
                var loadDelisResponse = await _weblogService.ConnectProduct_GetGetDeliveriesForProductAsync(suKey);
                if (loadDelisResponse != null)
                {
                    if (loadDelisResponse.Result.CustOrdTripInfoList1.Any())
                    {
                        foreach (var item in loadDelisResponse.Result.CustOrdTripInfoList1)
                        {
                            deliveryItems.Add(item.ToTripInfo());
                        }
                    }
                }
            }

            return deliveryItems;
        }

        /// <summary>
        /// The two fallbacks differ. When online, a null response or Result gives null. When
        /// offline, a new empty DeliveryDetail comes back. Callers therefore have to handle both
        /// null and an empty object.
        /// </summary>
        public async Task<DeliveryDetail> GetSingleDelivery(string deliId, string customerOrderGroupKey, string deliLineId = null)
        {
            if (_connectivityService.IsConnected)
            {
                var serviceResponse = await _weblogService.ConnectDeliView_GetSingleOrdViewAsync(deliId, customerOrderGroupKey, deliLineId);
                // deliLineId is optional and passed through unchanged, so null is sent when the
                // caller leaves it out.
                return serviceResponse?.Result?.ToDeliveryDetail();
            }

            return new DeliveryDetail();
        }

        /// <summary>
        /// The cache outcome depends on the case. Cached with no refresh requested: the cached list
        /// is served if it has not expired. Refresh requested while offline: the same cached path
        /// is taken, so the caller still gets data. Refresh requested while online: the list is
        /// always fetched again and re-cached. If the cached entry has expired, it is removed
        /// first, and then the method downloads fresh data when online or returns an empty list
        /// when offline.
        /// </summary>
        public async Task<IEnumerable<Delivery>> GetDeliveries(bool refreshFromOnline = false)
        {
            var deliveriesTag = $"deliveries-{_contextService.ClocKey}";// This is the key that MonkeyCahce will use to store and retreive the cached response

            // If the deliveries exist in the cache and we do not want a refresh, return the cached deliveries
            // If the cache does not exist, force a call to the online API to refresh the cache
            if ((Barrel.Current.Exists(key: deliveriesTag) && !refreshFromOnline) || (Barrel.Current.Exists(key: deliveriesTag) && refreshFromOnline && !_connectivityService.IsConnected))
            {
                //Check if data relevant, otherwise cleanup
                if (!Barrel.Current.IsExpired(key: deliveriesTag))
                {
                    return Barrel.Current.Get<List<Delivery>>(key: deliveriesTag);
                }

                // Removing the expired entry makes the Exists check below false. A fresh download
                // then follows when online, and when offline the method returns an empty list
                // rather than stale data.
                Barrel.Current.Empty(key: deliveriesTag);

            }

            // This is reached when a refresh was requested or nothing is cached. Being offline
            // here falls through to the empty list, and that empty list is not cached.
            if (refreshFromOnline || !Barrel.Current.Exists(key: deliveriesTag))
            {
                if (_connectivityService.IsConnected)
                {
                    var deliveries = await GetDeliveriesFromRemote();
                    // The list is stored even when the remote reply was empty, so an empty result
                    // is also served from the cache until it expires a day later.
                    Barrel.Current.Add(key: deliveriesTag, data: deliveries,
                        expireIn: TimeSpan.FromDays(1));
                    return deliveries;
                }
            }

            return new List<Delivery>();
        }

        /// <summary>
        /// Follows the same cache rules as GetDeliveries, but uses its own "deliveries-history-"
        /// key and the HISTORY list. The current and history caches therefore expire and refresh
        /// independently of each other.
        /// </summary>
        public async Task<IEnumerable<Delivery>> GetDeliveriesHistory(bool refreshFromOnline = false)
        {
            var deliveriesTag = $"deliveries-history-{_contextService.ClocKey}";// This is the key that MonkeyCahce will use to store and retreive the cached response

            // If the deliveries exist in the cache and we do not want a refresh, return the cached deliveries
            // If the cache does not exist, force a call to the online API to refresh the cache
            if ((Barrel.Current.Exists(key: deliveriesTag) && !refreshFromOnline) || (Barrel.Current.Exists(key: deliveriesTag) && refreshFromOnline && !_connectivityService.IsConnected))
            {
                //Check if data relevant, otherwise cleanup
                if (!Barrel.Current.IsExpired(key: deliveriesTag))
                {
                    return Barrel.Current.Get<List<Delivery>>(key: deliveriesTag);
                }

                Barrel.Current.Empty(key: deliveriesTag);

            }

            if (refreshFromOnline || !Barrel.Current.Exists(key: deliveriesTag))
            {
                if (_connectivityService.IsConnected)
                {
                    var deliveries = await GetDeliveriesHistoryFromRemote();
                    Barrel.Current.Add(key: deliveriesTag, data: deliveries,
                        expireIn: TimeSpan.FromDays(1));
                    return deliveries;
                }
            }

            return new List<Delivery>();
        }

        /// <summary>
        /// Filters the ACTUAL list by deliveryId and accepts the reply only when it holds exactly
        /// one delivery. Zero or several matches, a null reply or being offline all give a new
        /// empty Delivery, so the result is never null.
        /// </summary>
        public async Task<Delivery> GetDeliveryGroup(string deliveryId)
        {
            Delivery delivery = null;

            if (_connectivityService.IsConnected)
            {
                //now get the filtered list of delivery groups
                var serviceResponse = await _weblogService.ConnectDeliView_GetListOrdViewAsync(
                    "ACTUAL", deliveryId);

                if (serviceResponse?.Result?.Delis != null && serviceResponse.Result.Delis.Count == 1)
                {
                    delivery = serviceResponse.Result.Delis.First().ToDelivery();
                }
            }

            return delivery ?? new Delivery();
        }

        /// <summary>
        /// Called by GetDeliveries after its own online check. The "ACTUAL" filter selects the
        /// current list. A null or empty reply leaves the returned list empty instead of throwing.
        /// </summary>
        private async Task<IEnumerable<Delivery>> GetDeliveriesFromRemote()
        {
            var deliveries = new List<Delivery>();

            if (_connectivityService.IsConnected)
            {
               
                //now get the filtered list of delivery groups
                var serviceResponse = await _weblogService.ConnectDeliView_GetListOrdViewAsync("ACTUAL");

                if (deliveries != null && serviceResponse?.Result?.Delis != null &&
                    serviceResponse.Result.Delis.Any())
                {
                    foreach (var item in serviceResponse.Result.Delis)
                    {
                        deliveries.Add(item.ToDelivery());
                    }
                }
            }
            return deliveries;
        }

        /// <summary>
        /// The history counterpart of GetDeliveriesFromRemote. It differs only in requesting the
        /// "HISTORY" list.
        /// </summary>
        private async Task<IEnumerable<Delivery>> GetDeliveriesHistoryFromRemote()
        {
            var deliveries = new List<Delivery>();

            if (_connectivityService.IsConnected)
            {
               
                //now get the filtered list of delivery groups
                var serviceResponse = await _weblogService.ConnectDeliView_GetListOrdViewAsync("HISTORY");

                if (deliveries != null && serviceResponse?.Result?.Delis != null && serviceResponse.Result.Delis.Any())
                {
                    foreach (var item in serviceResponse.Result.Delis)
                    {
                        deliveries.Add(item.ToDelivery());
                    }
                }
            }
            return deliveries;
        }

        /// <summary>
        /// Confirms a delivery at the given version. The ReturnClass check ignores case because of
        /// ToUpper. Any break in the null-conditional chain makes the comparison false, so that
        /// case is treated as a failure.
        /// </summary>
        public async Task<Tuple<bool, string>> AcceptDelivery(string deliveryId, int deliveryVersion)
        {
            if (_connectivityService.IsConnected)
            {
                int.TryParse(deliveryId, out int deliveryOrdViewId);
                var resp = await _weblogService.ConnectDeliView_PostConfirmDeliAsync(deliveryId, deliveryVersion);
                if (resp?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() == "SUCCESS")
                {
                    return new Tuple<bool,string>(true, string.Empty);
                }
                else if (resp?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() != "SUCCESS")
                {
                    // A failed or unreadable reply is reported with the method name. Its
                    // ReturnText, which may be null, is returned so the caller can show it.
                    // Offline, by contrast, returns false with an empty message.
                    _errorReportingService.ReportError(new ApiManagedException(resp?.Result?.ApiReturnInfo?.ReturnText),
                        new Dictionary<string, string> { { "Method", "AcceptDelivery" } });
                    return new Tuple<bool, string>(false, resp?.Result?.ApiReturnInfo?.ReturnText);
                }
            }

            return new Tuple<bool,string>(false, string.Empty);
        }

        public async Task<IEnumerable<BlockedDeliveryLine>> GetBlockedDeliveryItems(string deliveryId)
        {

            var blockedItems = new List<BlockedDeliveryLine>();

            if (_connectivityService.IsConnected)
            {
                // A non-numeric deliveryId is sent as -1 rather than skipping the call. For
                // example, "12" becomes 12 and "abc" becomes -1.
                var id = int.TryParse(deliveryId, out var parsedId) ? parsedId : -1;//deliveries are by id rather than key
                
                var serviceResponse = await _weblogService.ConnectDeliView_GetBlockedListByDeliAsync(id);

                if (serviceResponse != null)
                {
                    foreach (var item in serviceResponse.Result)
                    {
                        blockedItems.Add(item.ToBlockedDeliveryLine());
                    }
                }
            }

            return blockedItems;
        }

        /// <summary>
        /// Loads every delivery detail that the order-group call returns for deliId, optionally
        /// narrowed by deliLineId. The details are returned in an ObservableCollection, and when
        /// offline the collection is empty.
        /// </summary>
        public async Task<ObservableCollection<DeliveryDetail>> GetAllDeliveries(string deliId, string deliLineId = null)
        {

            if (_connectivityService.IsConnected)
            {
                var deliveryGroup = await _weblogService.ConnectDeliView_ConnectOrdGrpDeliViewAsync(deliId, deliLineId);

                var deliveryGroupDetails = new ObservableCollection<DeliveryDetail>();
                foreach (var deliv in deliveryGroup.Result)
                {
                    deliveryGroupDetails.Add(deliv.ToDeliveryDetail());
                }

                return deliveryGroupDetails;
            }

            return new ObservableCollection<DeliveryDetail>();

        }

        /// <summary>
        /// Sends the new quantity for a line together with the delivery version and the line
        /// version. On success it returns true with the detail mapped from ApiReturnObject, which
        /// may be null. Any other reply is reported and, just like being offline, yields (false,
        /// null).
        /// </summary>
        public async Task<Tuple<bool, DeliveryDetail>> UpdateDeliveryLine(int lineId, int version, int lineVersion,
            int quantity)
        {
            if (_connectivityService.IsConnected)
            {
                var serviceResponse = await _weblogService.ConnectDeliView_PostUpdateOrdLineAsync(lineId, version,
                    lineVersion, quantity);

                if (serviceResponse?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() == "SUCCESS")
                {
                    return new Tuple<bool, DeliveryDetail>(true, serviceResponse?.Result?.ApiReturnObject?.ToDeliveryDetail());
                }

                if (serviceResponse?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() != "SUCCESS")
                {
                    _errorReportingService.ReportError(new ApiManagedException(serviceResponse?.Result?.ApiReturnInfo?.ReturnText),
                        new Dictionary<string, string> { { "Method", "UpdateDeliveryLine" } });
                }

            }
            return new Tuple<bool, DeliveryDetail>(false, null);
        }


        /// <summary>
        /// Null is returned both when offline and when the response or its Result is null, so
        /// callers cannot tell those two cases apart.
        /// </summary>
        public async Task<DeliverySummary> GetDeliverySummary(long deliId)
        {
            if(_connectivityService.IsConnected)
            {
                var serviceResponse =
                    await _weblogService.ConnectDeliverySummary_ConnectLoadDeliverySummaryAggregateAsync(deliId);
                return serviceResponse?.Result?.ToDeliverySummary();
            }

            return null;
        }
    }
}
