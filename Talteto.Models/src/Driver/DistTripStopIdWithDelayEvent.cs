/*
 * Identifies a stop by id, key and DistBusp key and attaches one DelayEventRequest to it.
 */
namespace Talteto.Models.Driver
{
    public class DistTripStopIdWithDelayEvent
    {
        public long? DistTripStopId { get; set; }
        public string DistTripStopKey { get; set; }
        public string DistBuspKey { get; set; }
        public DelayEventRequest DelayEvent { get; set; }
    }
}
