/*
 * Describes one business event through its date range, type and description, the customer orders,
 * trips and local events linked to it, and who generated it and when.
 */
using Talteto.Models.Enums;
using System;
using System.Collections.Generic;
using Talteto.Models.Restaurant.Deliveries;
namespace Talteto.Models.Restaurant.Events
{
    public class BusinessEvent
    {
        public DateModel Dates { get; set; }
        public DateTime? EventDate { get; set; }
        public EventType Type { get; set; }
        public string ShortDescription { get; set; }
        /// <summary>
        /// These three are public fields, not properties. Each starts as an empty list, so callers
        /// can add items without first checking for null.
        /// </summary>
        public IList<EventCustOrder> Custords = new List<EventCustOrder>();
        public IList<CustTrip> Custtrips = new List<CustTrip>();
        public IList<LocalEvent> Localevents = new List<LocalEvent>();
        /// <summary>
        /// Dates must be set. A missing start or end prints as empty, so with both missing the
        /// result is " - ". "M" prints month and day in the current culture.
        /// </summary>
        public string DateRangeFormatted => $"{Dates.StartDate?.ToString("M")} - {Dates.EndDate?.ToString("M")}";
        public string UserGenerated { get; set; }
        public DateTime? DateGenerated { get; set; }
    }
}
