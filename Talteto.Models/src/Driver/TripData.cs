/*
 * Holds a list of DistTripPlan days, which is null until assigned.
 */
using System.Collections.Generic;

namespace Talteto.Models.Driver
{
    public class TripData
    {
        public List<DistTripPlan> ListOfTripDays { get; set; }
    }
}
