/*
 * Bundles a DistTrip with its TrxTrip, task list and TripStops; both lists start null.
 */
using Talteto.Models.Driver;
using System.Collections.Generic;

namespace Talteto.Models.Driver
{
    public class Trip
    {
        public DistTrip DistTrip { get; set; }

        public TrxTrip TrxTrip { get; set; }

        public List<TrxTripTask> TrxTripTasks { get; set; }

        public List<TripStop> TripStops { get; set; }
    }
}
