/*
 * Manages local events and business events for the current context through the Weblog client.
 * Local events are created, patched, deleted and loaded one at a time. Loading maps the server
 * view with three lookup dictionaries (repeat units, categories, clusters), which the constructor
 * starts filling from the lookup service. Business events for a date range are served from a
 * MonkeyCache barrel entry keyed by ClocKey and the range. The server is asked when the call is
 * forced, when no entry exists or when the entry has expired, and only while connected. API
 * failures go to the error reporting service instead of being thrown.
 */
using Talteto.Backend.Weblog;
using Talteto.Models.Restaurant.Events;
using Talteto.Shared.Helpers;
using Talteto.Shared.Mappings;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Services.Restaurant.Interfaces;
using Talteto.Shared.Services.Shared.Interfaces;
using Humanizer;
using MonkeyCache.FileStore;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using LocalEventView = Talteto.Models.Restaurant.Events.LocalEventView;
using BusinessEvent = Talteto.Models.Restaurant.Events.BusinessEvent;

namespace Talteto.Shared.Services
{
    public class EventsService : IEventsService
    {
        private readonly WeblogClient _weblogService;
        private readonly IConnectivityService _connectivityService;
        private readonly IContextService _contextService;
        private readonly ILookupService _lookupService;
        private readonly IAnalyticsService _analyticsService;
        private readonly IErrorReportingService _errorReportingService;

        /// <summary>
        /// Each lookup dictionary stays null until its lookup has completed. After that it is
        /// reused, because the loaders only fetch while the property is null.
        /// </summary>
        public Dictionary<string, string> LocalEventCategories { get; set; }
        public Dictionary<string, string> LocalEventClusters { get; set; }

        public Dictionary<string, string> RepeatDateUnits { get; set; }

        public EventsService(WeblogClient weblogService,
            IConnectivityService connectivityService,
            IErrorReportingService errorReportingService,
            IContextService contextService,
            ILookupService lookupService,
            IAnalyticsService analyticsService)
        {
            _weblogService = weblogService;
            _connectivityService = connectivityService;
            _contextService = contextService;
            _lookupService = lookupService;
            _analyticsService = analyticsService;
            _errorReportingService = errorReportingService;

            // Neither task is awaited, so the constructor returns before the dictionaries are
            // filled. Code that reads them straight after construction can still see null.
            GetLocalEventCategoriesAndClusters();
            GetRepeatDateUnits();
        }

        /// <summary>
        /// Chooses PATCH when edit is true and POST otherwise, sending the same mapped view either
        /// way. A null event returns false without calling the server.
        /// </summary>
        public async Task<bool> AddEditLocalEvent(LocalEventView localEvent, bool edit = false)
        {
            if (localEvent == null)
                return false;
            if (edit)
            {
                var requestInput = localEvent.ToLocalEventView();
                var response = await _weblogService.ConnectLocalEvent_PatchLocalEventAsync(requestInput);
                // True only when ReturnClass equals SUCCESS, compared case-insensitively through
                // ToUpper. A null response, result, info or class gives false.
                return response?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() == "SUCCESS";
            }
            else
            {
                var response = await _weblogService.ConnectLocalEvent_PostLocalEventAsync(localEvent.ToLocalEventView());
                return response?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() == "SUCCESS";
            }
        }

        public async Task DeleteLocalEvent(int? localEventId)
        {
            // Only the id is set on the backend view; the delete request carries nothing else from
            // the event.
            Backend.Weblog.LocalEventView eventView = new Backend.Weblog.LocalEventView
            {
                LocalEvent = new Backend.Weblog.LocalEvent
                {
                    LocalEventId = localEventId
                }
            };
            var response = await _weblogService.ConnectLocalEvent_DeleteLocalEventAsync(eventView);
            // A failed delete is reported with the API's return text and then ignored. The caller
            // gets no result and no exception.
            if (response?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() != "SUCCESS")
            {
                _errorReportingService.ReportError(
                    new ApiManagedException(response?.Result?.ApiReturnInfo?.ReturnText),
                    new Dictionary<string, string>
                    {
                        { "Method", "DeleteLocalEvent"}
                    });
            }
        }

        public async Task GetLocalEventCategoriesAndClusters()
        {
            // Both dictionaries come from the "localEventGrp" lookup group, using the CATEGORY and
            // CLUSTER keys.
            if (LocalEventCategories == null)
                LocalEventCategories = await _lookupService.GetValuesForKey("localEventGrp", "CATEGORY");

            if (LocalEventClusters == null)
                LocalEventClusters = await _lookupService.GetValuesForKey("localEventGrp", "CLUSTER");
        }

        public async Task GetRepeatDateUnits()
        {
            // The four unit texts are fetched one after another. The dictionary is keyed by the
            // unit code (DAY, WEEK, MONTH, YEAR) and maps it to the looked-up text.
            if (RepeatDateUnits == null)
                RepeatDateUnits = new Dictionary<string, string>
                {
                    { "DAY", await _lookupService.GetValueForKey("localEventCycle", "repeatDateUnit", "DAY") },
                    { "WEEK", await _lookupService.GetValueForKey("localEventCycle", "repeatDateUnit", "WEEK") },
                    { "MONTH", await _lookupService.GetValueForKey("localEventCycle", "repeatDateUnit", "MONTH") },
                    { "YEAR", await _lookupService.GetValueForKey("localEventCycle", "repeatDateUnit", "YEAR") }
                };
        }

        public async Task<LocalEventView> GetLocalEvent(int eventId)
        {
            try
            {
                // When offline, this new empty view is returned as is, not null.
                LocalEventView localEventView = new LocalEventView();
                if (_connectivityService.IsConnected)
                {
                    var localEventViewResponse =
                        await _weblogService.ConnectLocalEvent_GetLocalEventAsync(eventId);
                    // Mapping uses the lookup dictionaries as they are at this moment, so a lookup
                    // still in flight passes null. A null response result makes the whole value
                    // null.
                    localEventView = localEventViewResponse?.Result?.ToLocalEventView(RepeatDateUnits, LocalEventCategories, LocalEventClusters);
                }
                return localEventView;
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex, new Dictionary<string, string> 
                {
                    { "EventId", eventId.ToString() },
                });
                // Any failure in the request or the mapping yields null after reporting, which
                // differs from the empty view returned when offline.
                return null;
            }
        }

        /// <summary>
        /// Method to get business event dates
        /// </summary>
        /// <param name="startDate">Start Date</param>
        /// <param name="endDate">End Date</param>
        /// <param name="force">Force refresh from server</param>
        /// <returns></returns>
        public async Task<IEnumerable<BusinessEvent>> GetBusinessEvents(DateTime startDate, DateTime endDate, bool force = false)
        {
            // The tag depends on ClocKey and the requested date range, so each range is cached
            // separately.
            string eventsTag = $"events-{_contextService.ClocKey}-{startDate:yyyyMMdd}-{endDate:yyyyMMdd}";
            // Reduces to "an entry exists and either force is false or the device is offline".
            // With an entry present, force true and online, this block is skipped and the server
            // is asked.
            if ((Barrel.Current.Exists(eventsTag) && !force) ||
                (Barrel.Current.Exists(eventsTag) && force && !_connectivityService.IsConnected))
            {
                if (!Barrel.Current.IsExpired(eventsTag))
                {
                    return Barrel.Current.Get<IEnumerable<BusinessEvent>>(eventsTag);
                }
                else
                {
                    // Removes the expired entry, so the Exists check below becomes false and a
                    // fresh fetch is tried when online.
                    Barrel.Current.Empty(eventsTag);
                }
            }

            // Offline with no usable entry, nothing is fetched and the empty list below is
            // returned.
            if (force || !Barrel.Current.Exists(eventsTag))
            {
                if (_connectivityService.IsConnected == true)
                {
                    var eventDates = await GetBusinessEventsFromRemote(startDate, endDate);
                    // A non-empty result is cached for one day. An empty or null result, which is
                    // also what an error yields, is not cached.
                    if (eventDates != null && eventDates.Any())
                        Barrel.Current.Add(eventsTag, eventDates, TimeSpan.FromDays(1));
                    return eventDates;
                }
            }
            return new List<BusinessEvent>();
        }

        private async Task<IEnumerable<BusinessEvent>> GetBusinessEventsFromRemote(DateTime startDate, DateTime endDate)
        {
            try
            {
                var businessEventListResult = await _weblogService.ConnectTradingCalendar_GetBusinessEventListAsync(startDate, endDate);
                if (businessEventListResult?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() == "SUCCESS")
                {
                    // Mapping can yield null when the result has no event list. The caller treats
                    // null like an empty list and does not cache it.
                    return businessEventListResult?.Result?.BusinessEventList?.ToBusinessEventList();
                }
                if (businessEventListResult?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() != "SUCCESS")
                {
                    _errorReportingService.ReportError(
                        new ApiManagedException(businessEventListResult?.Result?.ApiReturnInfo?.ReturnText),
                        new Dictionary<string, string>
                        {
                            { "Method", "GetBusinessEventsFromRemote"}
                        });
                }
            }
            catch (Exception ex)
            {

                _errorReportingService.ReportError(
                       ex,
                       new Dictionary<string, string>
                       {
                            { "StartDate", startDate.ToString() },
                            { "EndDate", endDate.ToString() }
                       });
            }

            // Every failure path ends here, so callers get an empty list and never see an
            // exception.
            return new List<BusinessEvent>();
        }
    }
}
