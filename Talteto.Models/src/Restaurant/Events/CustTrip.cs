/*
 * A customer trip id with its optional order and delivery dates.
 */
using System;

namespace Talteto.Models.Restaurant.Events
{
    public class CustTrip
    {
        public int CustTripId { get; set; }
        public DateTime? OrdDate { get; set; }
        public DateTime? DeliDate { get; set; }
    }
}
