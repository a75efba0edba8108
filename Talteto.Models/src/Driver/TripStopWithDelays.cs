/*
 * Describes one trip stop with planned and revised times, a punctuality range and the delays
 * recorded for it.
 */
using System;
using System.Collections.Generic;

namespace Talteto.Models.Driver
{
    public class TripStopWithDelays
    {
        public long? DistTripStopId { get; set; }
        public string DistTripStopKey { get; set; }
        public int? DistTripStopSeq { get; set; }
        public string DisplayStateKey { get; set; }

        public DistBusp DistBusp { get; set; }
        public DateTime? PlannedArrivDate { get; set; }
        public DateTime? PlannedDepartDate { get; set; }
        public int? DistTripStopKm { get; set; }
        public string DistTripStopText { get; set; }
        public bool? IsDcmfSw { get; set; }
        public DateTime? RevisedPlannedArrivDate { get; set; }
        public DateTime? RevisedPlannedArrivValidDate { get; set; }
        public PunctualityRange PunctualityRange { get; set; }
        /// <summary>
        /// Starts as an empty list, so callers can add or enumerate without a null check unless it
        /// is replaced with null.
        /// </summary>
        public IList<DelayEvent> DelayEvents { get; set; } = new List<DelayEvent>();
    }
}
