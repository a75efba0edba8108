/*
 * Wraps one TripStopWithDelays under the name DistTripStop.
 */
namespace Talteto.Models.Driver
{
    public class TripDelayEventWrapper
    {
        public TripStopWithDelays DistTripStop { get; set; }
    }
}
