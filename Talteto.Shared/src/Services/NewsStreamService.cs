/*
 * Loads the news stream of static content items grouped by date, and records read or take-action
 * acknowledgements through the Weblog client. GetAllNewsItems reads a MonkeyCache barrel entry
 * keyed only by ClocKey, so every date range and sort order share one entry. It goes to the server
 * when forced while online, when no entry exists or after the entry's seven-day expiry.
 * Acknowledgements return true only when the API reports SUCCESS, and failures are reported
 * instead of thrown.
 */
using Talteto.Backend.Weblog;
using Talteto.Models.Enums;
using Talteto.Models.Shared.StaticContent;
using Talteto.Shared.Helpers;
using Talteto.Shared.Mappings;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Services.Restaurant.Interfaces;
using Talteto.Shared.Services.Shared.Interfaces;
using MonkeyCache.FileStore;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Talteto.Shared.Services
{
    public class NewsStreamService : INewsStreamService
    {
        private readonly WeblogClient _weblogClient;
        private readonly IErrorReportingService _errorReportingService;
        private readonly IConnectivityService _connectivityService;
        private readonly IContextService _contextService;
        private readonly IAnalyticsService _analyticsService;

        public NewsStreamService(WeblogClient weblogClient,
            IErrorReportingService errorReportingService,
            IConnectivityService connectivityService,
            IContextService contextService,
            IAnalyticsService analyticsService)
        {
            _weblogClient = weblogClient;
            _errorReportingService = errorReportingService;
            _connectivityService = connectivityService;
            _contextService = contextService;
            _analyticsService = analyticsService;
        }
        public async Task<Dictionary<DateTime, List<StaticContentItem>>> GetAllNewsItems(DateTime startDateTime, DateTime endDateTime, NewsStreamSort sort = NewsStreamSort.RECEIVED_DATE, bool force = false)
        {
            // The tag does not include the dates or the sort order. A cached result from one range
            // is returned for any other range until it expires or is forced.
            string newsItemsTag = $"newsitems-{_contextService.ClocKey}";
            // Uses the cache when an entry exists and either the call is not forced or the device
            // is offline. A forced call while online skips straight to the fetch.
            if ((Barrel.Current.Exists(newsItemsTag) && !force) ||
                (Barrel.Current.Exists(newsItemsTag) && force && !_connectivityService.IsConnected))
            {
                if (!Barrel.Current.IsExpired(newsItemsTag))
                {
                    return Barrel.Current.Get<Dictionary<DateTime, List<StaticContentItem>>>(newsItemsTag);
                }
                else
                {
                    // Removes the expired entry so the Exists check below fails and a fetch is
                    // tried when online.
                    Barrel.Current.Empty(newsItemsTag);
                }
            }

            if (force || !Barrel.Current.Exists(newsItemsTag))
            {
                if (_connectivityService.IsConnected)
                {
                    var itemsDictionary = await GetNewsItemsFromRemote(startDateTime, endDateTime, sort);
                    // Caches whatever came back for seven days, including an empty dictionary.
                    Barrel.Current.Add(newsItemsTag, itemsDictionary, TimeSpan.FromDays(7));
                    return itemsDictionary;
                }
            }

            // Reached only when offline with no usable entry.
            return new Dictionary<DateTime, List<StaticContentItem>>();
        }

        public async Task<Dictionary<DateTime, List<StaticContentItem>>> GetAllNewsItems(bool force = false)
        {
            // Covers the window from one year ago to two days ahead, using the default
            // RECEIVED_DATE sort.
            return await GetAllNewsItems(DateTime.Now.AddYears(-1), DateTime.Now.AddDays(2), force: force);
        }

        protected async Task<Dictionary<DateTime, List<StaticContentItem>>> GetNewsItemsFromRemote(DateTime startDateTime, DateTime endDateTime, NewsStreamSort sort)
        {
            // Connectivity is checked again here, so an offline call returns an empty dictionary
            // that the caller then caches.
            if (_connectivityService.IsConnected)
            {
                var newsActionResult = await _weblogClient.ConnectStaticContent_ConnectStaticContentOverviewAsync(startDateTime, endDateTime, sort.ToString());
                if (newsActionResult != null)
                {
                    return newsActionResult.Result.ToNewsStream();
                }
            }
            return new Dictionary<DateTime, List<StaticContentItem>>();
        }

        public async Task<bool> MarkMessageAsRead(StaticContentItem item)
        {
            return await MarkMessageAs(item, "READ");
        }

        public async Task<bool> MarkMessageAsAcknowledged(StaticContentItem item)
        {
            return await MarkMessageAs(item, "TAKEACTION");
        }

        protected async Task<bool> MarkMessageAs(StaticContentItem item, string readOrAck)
        {
            if (_connectivityService.IsConnected)
            {
                try
                {
                    // A null StatContId becomes 0 through GetValueOrDefault. readOrAck is the
                    // status string sent to the server, "READ" or "TAKEACTION" from the two
                    // wrappers.
                    var response = await _weblogClient.ConnectStaticContent_PostStatContAckAsync(item.StatContId.GetValueOrDefault(), readOrAck);
                    if (response?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() == "SUCCESS")
                    {
                        return true;
                    }
                    if (response?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() != "SUCCESS")
                    {
                        _errorReportingService.ReportError(
                            new ApiManagedException(response?.Result?.ApiReturnInfo?.ReturnText),
                            new Dictionary<string, string>
                            {
                                { "Method", "MarkMessageAs"}
                            });
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are reported with the item's id and status string, and the method
                    // then returns false.
                    _errorReportingService.ReportError(
                        ex,
                        new Dictionary<string, string>
                        {
                            { "StatContId", item.StatContId.ToString() },
                            { "ReadOrAck", readOrAck }
                        });
                    return false;
                }
            }
            // Offline calls and non-SUCCESS responses both return false. Only the non-SUCCESS
            // response is reported.
            return false;
        }


        public async Task<bool> MarkAllMessagesAsRead()
        {
            try
            {
                // Acknowledges all items of the "MOTD" group as READ in one call. Unlike
                // MarkMessageAs, it does not check connectivity first.
                var response = await _weblogClient.ConnectStaticContent_AllStatContAckAsync("MOTD", "READ");
                if (response?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() == "SUCCESS")
                {
                    return true;
                }
                if (response?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() != "SUCCESS")
                {
                    _errorReportingService.ReportError(
                        new ApiManagedException(response?.Result?.ApiReturnInfo?.ReturnText),
                        new Dictionary<string, string>
                        {
                            { "Method", "MarkAllMessagesAsRead"}
                        });
                }
                // A non-SUCCESS response is reported and then gives false, just like an exception
                // does.
                return false;
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(
                    ex,
                    new Dictionary<string, string>
                    {
                        { "statContGroupKey", "MOTD" },
                        { "ReadOrAck", "READ" }
                    });
                return false;
            }
        }
    }
}
