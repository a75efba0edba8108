/*
 * Trip counts for one day, total and allocatable, keyed by a nullable date.
 */
using System;

namespace Talteto.Models.Driver
{
    public class TripDay
    {
        public DateTime? DayKey { get; set; }
        public int TotalNumberOfTrips { get; set; }
        public int AllocatableTrips { get; set; }
    }
}
