/*
 * A driver with trip counts for each day; the day list starts empty.
 */
using System.Collections.Generic;

namespace Talteto.Models.Driver
{
    public class DistTripPlanOverview
    {
        public Driver Driver { get; set; }
        public List<TripDay> Days { get; set; } = new List<TripDay>();
    }
}
