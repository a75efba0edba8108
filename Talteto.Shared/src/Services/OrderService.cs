/*
 * Loads, caches and changes restaurant orders through the weblog backend, mapping responses into
 * the app's order, detail and product models. Current and history lists are cached in the
 * MonkeyCache barrel for one day, under keys that include the current context's ClocKey, so each
 * context keeps its own lists. Single-order reads and all changes go straight to the backend and
 * need connectivity. Change calls count a ReturnClass of "SUCCESS", in any case, as success, and
 * report anything else as an ApiManagedException carrying the backend's return text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Talteto.Backend.Weblog;
using Talteto.Models.Enums;
using Talteto.Models.Restaurant.Orders;
using Talteto.Models.Shared.Products;
using Talteto.Shared.Helpers;
using Talteto.Shared.Mappings;
using Talteto.Shared.Services.Restaurant.Interfaces;
using Talteto.Shared.Services.Shared.Interfaces;
using MonkeyCache.FileStore;
using Newtonsoft.Json;

namespace Talteto.Shared.Services
{
    public class OrderService : IOrderService
    {
        private readonly WeblogClient _weblogService;
        private readonly Interfaces.IConnectivityService _connectivityService;
        private readonly Interfaces.IContextService _contextService;
        private readonly IAnalyticsService _analyticsService;
        private readonly Interfaces.IErrorReportingService _errorReportingService;

        public OrderService(WeblogClient weblogService, Interfaces.IConnectivityService connectivityService,
            Interfaces.IErrorReportingService errorReportingService, Interfaces.IContextService contextService,
            IAnalyticsService analyticsService)
        {
            _weblogService = weblogService;
            _connectivityService = connectivityService;
            _contextService = contextService;
            _analyticsService = analyticsService;
            _errorReportingService = errorReportingService;
        }

        public async Task<IEnumerable<Order>> GetOrders(bool refreshFromOnline = false)
        {
            // With no stored context, ClocKey is empty and the key is just "orders-".
            var ordersTag = "orders-" + _contextService.ClocKey;

            // The cache is used when it is present and no refresh is asked for, or when a refresh
            // is asked for while offline.
            if (Barrel.Current.Exists(ordersTag) && refreshFromOnline == false ||
                    Barrel.Current.Exists(ordersTag) && refreshFromOnline && !_connectivityService.IsConnected)
            {
                if (!Barrel.Current.IsExpired(ordersTag)) return Barrel.Current.Get<List<Order>>(ordersTag);
                // An expired entry is removed, so Exists is false below: when online the list is
                // fetched again, and when offline the caller gets an empty list.
                Barrel.Current.Empty(ordersTag);
            }

            if (refreshFromOnline || !Barrel.Current.Exists(ordersTag))
                if (_connectivityService.IsConnected)
                {
                    // Fresh items replace the removed or forced-out entry under the same key.
                    var items = await GetOrdersFromRemote();

                    // The one-day expiry is checked by IsExpired on the next read.
                    Barrel.Current.Add(ordersTag, items, TimeSpan.FromDays(1));
                    return items;
                }

            return new List<Order>();
        }

        public async Task<IEnumerable<Order>> GetOrdersHistory(bool refreshFromOnline = false)
        {
            // History uses its own key, so it expires and refreshes independently of the current
            // list while following the same flow as GetOrders.
            var ordersTag = "orders-history-" + _contextService.ClocKey;

            if (Barrel.Current.Exists(ordersTag) && refreshFromOnline == false ||
                    Barrel.Current.Exists(ordersTag) && refreshFromOnline && !_connectivityService.IsConnected)
            {
                if (!Barrel.Current.IsExpired(ordersTag)) return Barrel.Current.Get<List<Order>>(ordersTag);
                Barrel.Current.Empty(ordersTag);
            }

            if (refreshFromOnline || !Barrel.Current.Exists(ordersTag))
                if (_connectivityService.IsConnected)
                {
                    var items = await GetOrdersHistoryFromRemote();

                    Barrel.Current.Add(ordersTag, items, TimeSpan.FromDays(1));
                    return items;
                }

            return new List<Order>();
        }

        public async Task<Order> GetOrderHeader(string orderType, string orderId)
        {
            Order order = null;
            if (_connectivityService.IsConnected)
            {
                var response =
                    await _weblogService.ConnectOrdView_GetListOrdViewAsync(orderId: orderId, orderType: orderType);
                // Only an exact single match becomes the order. Zero or several matches, a null
                // response or being offline all give an empty Order, never null.
                if (response?.Result?.Delis != null && response.Result.Delis.Count == 1)
                    order = response.Result.Delis[0].ToOrder();
            }

            return order ?? new Order();
        }

        /// <summary>
        /// These fetchers check connectivity themselves and return an empty list when offline.
        /// </summary>
        private async Task<IEnumerable<Order>> GetOrdersFromRemote()
        {
            var deliveries = new List<Order>();

            if (_connectivityService.IsConnected)
            {
                var response =
                    await _weblogService.ConnectOrdView_GetListOrdViewAsync("ACTUAL".ToUpperInvariant());

                // A missing or empty Delis list leaves the result empty, and GetOrders still
                // caches that empty list for a day.
                if (deliveries != null && response?.Result?.Delis != null && response.Result.Delis.Any())
                    foreach (var delivery in response.Result.Delis)
                        deliveries.Add(delivery.ToOrder());
            }

            return deliveries;
        }


        private async Task<IEnumerable<Order>> GetOrdersHistoryFromRemote()
        {
            var deliveries = new List<Order>();

            if (_connectivityService.IsConnected)
            {
                var response =
                    await _weblogService.ConnectOrdView_GetListOrdViewAsync("HISTORY".ToUpperInvariant());

                if (deliveries != null && response?.Result?.Delis != null && response.Result.Delis.Any())
                    foreach (var delivery in response.Result.Delis)
                        deliveries.Add(delivery.ToOrder());
            }

            return deliveries;
        }


        public async Task<OrderDetail> GetSingleOrder(string orderType, string orderId, string customerOrderGroupKey)
        {
            if (_connectivityService.IsConnected)
            {
                // This is fetched live on every call, because single orders are not cached in this
                // class.
                var response = await _weblogService.ConnectOrdView_GetSingleOrdViewAsync(orderType, orderId,
                    customerOrderGroupKey);

                // Being offline or getting a null response yields an empty OrderDetail instead of
                // null.
                if (response != null)
                    return response.Result.ToOrderDetail();
            }

            return new OrderDetail();
        }


        public async Task<OrderDetail> ConfirmOrder(string orderId,  string customerOrderGroupKey,
            int customerOrderVersion)
        {
            if (_connectivityService.IsConnected)
            {
                // A non-numeric orderId is sent as -1, so "A12" becomes -1, while the original
                // string is kept for the error properties.
                var customerOrderId = int.TryParse(orderId, out var result) ? result : -1;
                SwaggerResponse<ApiResponseOfOrdViewSingleOrd> confirmResult = null;
                try
                {
                    confirmResult = await _weblogService.ConnectOrdView_ConfirmCustOrdAsync(customerOrderId,
                        customerOrderGroupKey, customerOrderVersion);
                }
                catch(Exception e)
                {
                    // The exception is reported with the order id. confirmResult then stays null,
                    // so the check below reports a second ApiManagedException with a null text.
                    _errorReportingService.ReportError(e, new Dictionary<string, string>{ { "orderId", orderId} });
                }

                // Success with no returned object gives an empty OrderDetail, while failure, a
                // caught exception or being offline gives null, so callers can tell these cases
                // apart.
                if (confirmResult?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() == "SUCCESS")
                    return confirmResult?.Result?.ApiReturnObject != null
                        ? confirmResult.Result.ApiReturnObject.ToOrderDetail()
                        : new OrderDetail();            
                
                if (confirmResult?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() != "SUCCESS")
                {
                    _errorReportingService.ReportError(
                        new ApiManagedException(confirmResult?.Result?.ApiReturnInfo?.ReturnText),
                        new Dictionary<string, string> {{"Method", "ConfirmOrder"}});
                }
            }

            return null;
        }

        public async Task<OrderDetail> UpdateOrderLine(OrderDeliveryStatus orderLineType, int orderLineId
            , int orderHeaderVersion, int orderLineVersion, int quantity)
        {
            if (_connectivityService.IsConnected)
            {
                var objectType = string.Empty;
                // The line type picks the backend object type. Any other enum value leaves the
                // type empty, and the request is still sent with it.
                switch (orderLineType)
                {
                    case OrderDeliveryStatus.ActualDelivery:
                        objectType = "CUSTORDLINE".ToUpperInvariant();
                        break;
                    case OrderDeliveryStatus.DistributionDelivery:
                        objectType = "DISTORDLINE".ToUpperInvariant();
                        break;
                }

                var updateResult = await _weblogService.ConnectOrdView_PostUpdateOrdLineAsync(objectType, orderLineId
                    , orderHeaderVersion, orderLineVersion, quantity);

                // On success with no returned object this yields null, as do failure and offline:
                // callers take null as a refused change.
                if (updateResult?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() == "SUCCESS")
                    return updateResult?.Result?.ApiReturnObject != null
                        ? updateResult.Result.ApiReturnObject.ToOrderDetail()
                        : null;
                if (updateResult?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() != "SUCCESS")
                {
                    // Failures are reported with the method name. Unlike ConfirmOrder, an
                    // exception from the update call is not caught here and reaches the caller.
                    _errorReportingService.ReportError(
                        new ApiManagedException(updateResult?.Result?.ApiReturnInfo?.ReturnText),
                        new Dictionary<string, string> {{"Method", "UpdateOrderLine"}});
                }
            }

            return null;
        }

        public async Task<bool> AddProductToCustOrder(string suKey, int quantity, string custOrdId = null)
        {
           if (_connectivityService.IsConnected)
            {
                // custOrdId defaults to null and is passed through unchanged.
                var updateResult = await _weblogService.ConnectCustomerOrder_PostAddCustOrdLineAsync(
                    suKey, quantity, custOrdId);

                // Returns true only on a "SUCCESS" return class. A failure is reported with the
                // method name, and being offline returns false without any report.
                if (updateResult?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() == "SUCCESS")
                    return true;
                if (updateResult?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() != "SUCCESS")
                {
                    _errorReportingService.ReportError(
                        new ApiManagedException(updateResult?.Result?.ApiReturnInfo?.ReturnText),
                        new Dictionary<string, string> {{"Method", "AddProductToCustOrder"}});
                }

            }

            return false;
        }

        public async Task<bool> AddProductToDistOrder(string suKey, int quantity, string refDistOrdLineId)
        {
           if (_connectivityService.IsConnected)
            {
                var updateResult = await _weblogService.ConnectDistOrd_PostAddDistOrdLineAsync(
                    suKey, quantity, refDistOrdLineId);

                // The outcome rules are the same as in AddProductToCustOrder, using the
                // distribution-order endpoint.
                if (updateResult?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() == "SUCCESS")
                    return true;
                if (updateResult?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() != "SUCCESS")
                {
                    _errorReportingService.ReportError(
                        new ApiManagedException(updateResult?.Result?.ApiReturnInfo?.ReturnText),
                        new Dictionary<string, string> {{"Method", "AddProductToDistOrder"}});
                }

            }

            return false;
        }

        public async Task<IEnumerable<Product>> GetAvailableCustOrdProducts(int custOrdId)
        {
            var resultProducts = new List<Product>();

            // When offline, the caller gets an empty list without any request.
            if (_connectivityService.IsConnected)
            {
                var response = await _weblogService.ConnectOrdView_LoadCustOrdActiveMaterialListAsync(custOrdId);

                if (response != null)
                    foreach (var resProd in response.Result.ActiveSUs)
                    {
                        var prod = resProd.ToProduct();

                        // A product is kept only when IsRopsw and IsPushsw equal false and
                        // IsAsrtsw equals true, and any other combination is left out.
                        if (prod.IsRopsw == false && (prod.IsPushsw == false && (prod.IsAsrtsw == true)))
                            resultProducts.Add(prod);
                    }
            }

            return resultProducts;
        }

        public async Task<IEnumerable<DistributionOrderLineCandidate>> GetAvailableDistOrdProducts(int distOrdId,
            string grpKey)
        {
            var resultProducts = new List<DistributionOrderLineCandidate>();

            if (_connectivityService.IsConnected)
            {
                var response = await _weblogService.ConnectOrdView_AddDistOrdLineCandidateListAsync(distOrdId, grpKey);

                // Every candidate is mapped and kept; unlike the customer-order list, no flags
                // filter them.
                if (response != null)
                    foreach (var resProd in response.Result.DistOrdLineCandidates)
                    {
                        var prod = resProd.ToDistributionOrderLineCandidate();
                        resultProducts.Add(prod);
                    }
            }

            return resultProducts;
        }
    }
}
