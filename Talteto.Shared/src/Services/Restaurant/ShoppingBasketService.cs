/*
 * Wraps the server's basket endpoints on WeblogClient and turns their raw responses into basket
 * model objects. Each public method follows one pattern: check IConnectivityService.IsConnected,
 * await a single client call, then convert the response's Result with an extension mapper. Being
 * offline, receiving no result or hitting a thrown exception all end in null, or in false for the
 * bool method. Exceptions are sent to IErrorReportingService first, so a caller sees null either
 * way. The mutating calls also test ApiReturnInfo.ReturnClass against "SUCCESS". Any other value
 * is reported as an ApiManagedException carrying ReturnText and tagged with the method name.
 */
using Talteto.Shared.Mappings;
using Talteto.Models.Restaurant.ShoppingBasket;
using Talteto.Shared.Services.Shared.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Talteto.Shared.Services.Interfaces;
using Talteto.Backend.Weblog;
using Talteto.Shared.Services.Restaurant.Interfaces;
using Talteto.Shared.Helpers;

namespace Talteto.Shared.Services.Restaurant
{
    /// <summary>
    /// Holds only the injected dependencies and caches no basket data, so every call goes to the
    /// server and calls share no mutable state.
    /// </summary>
    public class ShoppingBasketService : IShoppingBasketService
    {
        private readonly WeblogClient _weblogClient;
        private readonly IErrorReportingService _errorReportingService;
        private readonly IConnectivityService _connectivityService;
        private readonly IContextService _contextService;
        private readonly IProductService _productService;
        private readonly IAnalyticsService _analyticsService;

        /// <summary>
        /// Stores each dependency as given, without null checks; the methods read them inside their
        /// try blocks.
        /// </summary>
        public ShoppingBasketService(WeblogClient weblogClient,
                                    IErrorReportingService errorReportingService,
                                    IConnectivityService connectivityService,
                                    IContextService contextService,
                                    IProductService productService,
                                    IAnalyticsService analyticsService)
        {
            _weblogClient = weblogClient;
            _errorReportingService = errorReportingService;
            _connectivityService = connectivityService;
            _contextService = contextService;
            _productService = productService;
            _analyticsService = analyticsService;
        }

        /// <summary>
        /// Fetches the basket as a flat list of lines rather than grouped by delivery date.
        /// </summary>
        public async Task<List<BasketOrderLineVerbose>> GetShoppingBasketPlain()
        {
            try
            {
                if (_connectivityService.IsConnected)
                {
                    var response = await _weblogClient.ConnectBasketOrdLine_GetBasketOrdPlainAsync();
                    // The ?. on Result short-circuits the rest of the chain, so a missing result
                    // returns null without calling ToList or ToBasketOrderLines.
                    return response?.Result?.BasketOrdLines.ToList().ToBasketOrderLines();
                }
                // The offline path reports nothing, so a null return cannot be told apart from a
                // failed call that was reported.
                return null;
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
                return null;
            }
        }

        /// <summary>
        /// Fetches the basket grouped by delivery date with no date bounds sent; the overload below
        /// adds a range.
        /// </summary>
        public async Task<BasketOrderDeliveryDatesHeader> GetShoppingBasket()
        {
            try
            {
                if (_connectivityService.IsConnected)
                {
                    var response = await _weblogClient.ConnectBasketOrdLine_GetBasketOrderAsync();
                    return response?.Result?.ToBasketOrderDeliveryDatesHeader();
                }
                return null;
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
                return null;
            }
        }

        /// <summary>
        /// Passes startDate and endDate to the client unchanged, so any range rules are the
        /// server's, and maps the reply the same way as the unbounded overload.
        /// </summary>
        public async Task<BasketOrderDeliveryDatesHeader> GetShoppingBasket(DateTime startDate, DateTime endDate)
        {
            try
            {
                if (_connectivityService.IsConnected)
                {
                    var response = await _weblogClient.ConnectBasketOrdLine_GetBasketOrderAsync(startDate, endDate);
                    return response?.Result?.ToBasketOrderDeliveryDatesHeader();
                }
                return null;
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
                return null;
            }
        }

        /// <summary>
        /// Fetches the aggregated basket header and maps it to BasketOrderHeader; the same offline,
        /// null and exception rules apply.
        /// </summary>
        public async Task<BasketOrderHeader> GetShoppingBasketAggregate()
        {
            try
            {
                if (_connectivityService.IsConnected)
                {
                    var response = await _weblogClient.ConnectBasketOrdLine_BasketOrdAggregateAsync();
                    return response?.Result?.ToBasketOrderHeader();
                }
                return null;
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
                return null;
            }
        }

        /// <summary>
        /// Creates a basket line for suId with the given quantity and returns the mapped header
        /// with its line on success.
        /// </summary>
        public async Task<BasketOrderHeaderWithLine> AddToShoppingBasket(string suId, int quantity)
        {
            try
            {
                if (_connectivityService.IsConnected)
                {
                    var response = await _weblogClient.ConnectBasketOrdLine_CreateBasketOrdLineAsync(suId, quantity);
                    // ToUpper makes the match case-insensitive, so "Success" counts too. A missing
                    // response, result or info makes ReturnClass null, and null != "SUCCESS" sends
                    // that case to the report branch.
                    if (response?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() == "SUCCESS")
                    {
                        // Even on success this returns null, with nothing reported, when
                        // ApiReturnObject is null.
                        return response?.Result?.ApiReturnObject?.ToBasketOrderHeaderWithLine();
                    }
                    else if (response?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() != "SUCCESS")
                    {
                        // The Method entry lets reports from these look-alike methods be told
                        // apart. ReturnText is null when the response itself was missing.
                        _errorReportingService.ReportError(new ApiManagedException(response?.Result?.ApiReturnInfo?.ReturnText), new Dictionary<string, string> { { "Method", nameof(AddToShoppingBasket) } });
                    }
                }
                // Reached when offline and after a non-success report, so both cases look the same
                // to the caller.
                return null;
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
                return null;
            }
        }

        /// <summary>
        /// Empties the whole basket and reduces the outcome to a bool: true only when ReturnClass
        /// matches SUCCESS.
        /// </summary>
        public async Task<bool> RemoveAllFromShoppingBasket()
        {
            try
            {
                if (_connectivityService.IsConnected)
                {
                    var response = await _weblogClient.ConnectBasketOrdLine_DeleteBasketOrderAsync();
                    if (response?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() == "SUCCESS")
                    {
                        return true;
                    }
                    else if (response?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() != "SUCCESS")
                    {
                        // Reports the server's ReturnText; execution then falls through to the
                        // shared false below.
                        _errorReportingService.ReportError(new ApiManagedException(response?.Result?.ApiReturnInfo?.ReturnText), new Dictionary<string, string> { { "Method", nameof(RemoveAllFromShoppingBasket) } });
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are reported here and then also fall through to return false.
                _errorReportingService.ReportError(ex);
            }
            // Every path other than a SUCCESS reply ends here, covering offline, non-success and
            // exception alike.
            return false;
        }

        /// <summary>
        /// Deletes the line identified by suId, passing version to the client unchanged. On success
        /// it returns the mapped ApiReturnObject.
        /// </summary>
        public async Task<BasketOrderHeaderWithLine> RemoveFromShoppingBasket(string suId, int version)
        {
            try
            {
                if (_connectivityService.IsConnected)
                {
                    var response = await _weblogClient.ConnectBasketOrdLine_DeleteBasketOrdLineAsync(suId, version);
                    if (response?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() == "SUCCESS")
                    {
                        // As in AddToShoppingBasket, a SUCCESS reply with a null ApiReturnObject
                        // yields null without a report.
                        return response?.Result?.ApiReturnObject?.ToBasketOrderHeaderWithLine();
                    }
                    else if (response?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() != "SUCCESS")
                    {
                        _errorReportingService.ReportError(new ApiManagedException(response?.Result?.ApiReturnInfo?.ReturnText), new Dictionary<string, string> { { "Method", nameof(RemoveFromShoppingBasket) } });
                    }
                }
                // Offline and non-success cases both return null here after the optional report.
                return null;
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
                return null;
            }
        }

        /// <summary>
        /// Sends suId, the new quantity and version to the client. It returns the mapped header
        /// with line only for a SUCCESS reply.
        /// </summary>
        public async Task<BasketOrderHeaderWithLine> UpdateShoppingBasket(string suId, int quantity, int version)
        {
            try
            {
                if (_connectivityService.IsConnected)
                {
                    var response = await _weblogClient.ConnectBasketOrdLine_UpdateBasketOrdLineAsync(suId, quantity, version);
                    if (response?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() == "SUCCESS")
                    {
                        return response?.Result?.ApiReturnObject?.ToBasketOrderHeaderWithLine();
                    }
                    else if (response?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() != "SUCCESS")
                    {
                        // Non-success replies are reported under the UpdateShoppingBasket name and
                        // then return null below.
                        _errorReportingService.ReportError(new ApiManagedException(response?.Result?.ApiReturnInfo?.ReturnText), new Dictionary<string, string> { { "Method", nameof(UpdateShoppingBasket) } });
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
                return null;
            }
        }

        /// <summary>
        /// Converts the caller's wrapper to the client's type with
        /// ToBasketOrderLinesToCutomerOrderWrapper, posts it, and maps the returned object back to
        /// the model wrapper.
        /// </summary>
        public async Task<BasketOrderLinesToCustomerOrderWrapper> AddToOrder(BasketOrderLinesToCustomerOrderWrapper wrapper)
        {
            try
            {
                if (_connectivityService.IsConnected)
                {
                    var response = await _weblogClient.ConnectBasketOrdLine_PostBasketOrderAsync(wrapper.ToBasketOrderLinesToCutomerOrderWrapper());
                    if (response?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() == "SUCCESS")
                    {
                        // Result needs no ?. here because ReturnClass could only equal "SUCCESS"
                        // if Result was non-null.
                        return response?.Result.ApiReturnObject.ToBasketOrderLinesToCustomerOrderWrapper();
                    }
                    else if (response?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() != "SUCCESS")
                    {
                        // A rejected post is reported with the server's ReturnText under the
                        // AddToOrder name, and the method then returns null.
                        _errorReportingService.ReportError(new ApiManagedException(response?.Result?.ApiReturnInfo?.ReturnText), new Dictionary<string, string> { { "Method", nameof(AddToOrder) } });
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
                return null;
            }
        }
    }
}
