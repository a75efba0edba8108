/*
 * Works out how long until the next delivery and the next open customer order, returning both as
 * time spans. It checks connectivity first and then asks the events service for the window set up
 * below. The event list is searched twice, once per event type, and each match is measured against
 * the current clock. Both spans are zero when offline, when the list is null or when an exception
 * occurs, and a slot with no matching event also stays zero.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Talteto.Models.Enums;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Services.Restaurant.Interfaces;

namespace Talteto.Shared.Services
{
    public class DashboardService : IDashboardService
    {
        private readonly IEventsService _eventsService;
        private readonly IConnectivityService _connectivityService;
        private readonly IErrorReportingService _errorReportingService;

        public DashboardService(
            IEventsService eventsService,
            IConnectivityService connectivityService,
            IErrorReportingService errorReportingService)
        {
            _eventsService = eventsService;
            _connectivityService = connectivityService;
            _errorReportingService = errorReportingService;
        }

        /// <summary>
        /// Récupération de tous les évènements à partir de la veille 22h00 jusqu'à J+7 21h59
        /// </summary>
        /// <returns>Tuple avec le Temps jusqu'à l'évenement de type "Deliver" et le temps jusqu'à l'évènement de type "CustOrder"</returns>
        public async Task<(TimeSpan deliveryTime, TimeSpan orderTime)> GetEventsListByDate()
        {
            try
            {
                if (_connectivityService.IsConnected)
                {
                    DateTime yesterday = DateTime.Now.AddDays(-1);
                    // Example: called on Tuesday at 15:30, the window starts Monday at 22:00 and
                    // ends the following Tuesday at 21:59:59, in local time.
                    DateTime newDate = new DateTime(yesterday.Year, yesterday.Month, yesterday.Day, 22, 0, 0);
                    TimeSpan orderTime = new TimeSpan(0);
                    TimeSpan delivTime = new TimeSpan(0);
                    DateTime nextWeek = DateTime.Now.AddDays(7);
                    DateTime newDate2 = new DateTime(nextWeek.Year, nextWeek.Month, nextWeek.Day, 21, 59, 59);

                    var ListEvents = await _eventsService.GetBusinessEvents(newDate, newDate2, true);

                    if (ListEvents != null)
                    {
                        // Only future events count; an event with a null EventDate fails the
                        // lifted comparison and is dropped.
                        var firstDelivery = ListEvents.OrderBy(ev => ev.EventDate).Where(ev => ev.Type == EventType.Deliver && ev.EventDate > DateTime.Now).ToList().FirstOrDefault();

                        if (firstDelivery != null)
                            delivTime = firstDelivery.EventDate.HasValue ? firstDelivery.EventDate.Value - DateTime.Now : default(TimeSpan);

                        // An order event is skipped when all its orders are in state "CLOSED" or
                        // it has none; a null Custords would throw and end up as two zero spans.
                        var firstOrder = ListEvents.OrderBy(ev => ev.EventDate).FirstOrDefault(ev => ev.Type == EventType.CustOrder && ev.Custords.Any(ord => ord.StateKey != "CLOSED") && ev.EventDate > DateTime.Now);

                        if (firstOrder != null)
                            orderTime = firstOrder.EventDate.HasValue ? firstOrder.EventDate.Value - DateTime.Now : default(TimeSpan);

                        return (delivTime, orderTime);
                    }
                }
                // Reached when offline or when the events service returned null.
                return (new TimeSpan(0), new TimeSpan(0));
            }
            catch (Exception e)
            {
                // The error is reported and not rethrown, so callers always get a pair of spans.
                _errorReportingService.ReportError(e);
                return (new TimeSpan(0), new TimeSpan(0));
            }
        }
    }
}
