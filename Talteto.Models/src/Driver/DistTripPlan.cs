/*
 * One driver's trips for one day; TripDay is non-nullable and the trip list starts empty.
 */
using System;
using System.Collections.Generic;

namespace Talteto.Models.Driver
{
    public class DistTripPlan
    {
        public DateTime TripDay { get; set; }
        public Driver Driver { get; set; }
        public List<DistTrip> DistTrips { get; set; } = new List<DistTrip>();
    }
}
