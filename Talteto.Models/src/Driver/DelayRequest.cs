/*
 * Pairs a trip identifier with one stop and that stop's delay event.
 */
namespace Talteto.Models.Driver
{
    public class DelayRequest
    {
        public DistTripId DistTripId { get; set; }
        public DistTripStopIdWithDelayEvent DistTripStopIdWithDelayEvent { get; set; }
    }
}
