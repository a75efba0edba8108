/*
 * One delay event, carried inside DistTripStopIdWithDelayEvent, with minutes, reason, creating
 * user, reference Guid, last change time and a flag for propagating to following stops; every
 * value-type field is nullable.
 */
using System;

namespace Talteto.Models.Driver
{
    public class DelayEventRequest
    {
        public long? DelayEventId { get; set; }
        public int? DelayMinutes { get; set; }
        public string DelayCreatedByUser { get; set; }
        public DelayReasonId DelayReason { get; set; }
        public Guid? DelayRefUuid { get; set; }
        public DateTime? DelayLastModifiedAt { get; set; }
        public string DelayEnteredInApp { get; set; }
        public bool? PropagateDelayToFollowingStops { get; set; }
    }
}
