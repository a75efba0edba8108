/*
 * One stop of a DistTrip, extending SyncModel, with its sequence, DistBusp, planned and revised
 * arrival times, distance and text, plus child collections for SSCC groups, goods, DistTripStopRa
 * lists, question groups and delay events.
 */
using Talteto.Models.Driver.Abstract;
using System;
using System.Collections.Generic;

namespace Talteto.Models.Driver
{
    public class DistTripStop : SyncModel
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
        /// <summary>
        /// This property and CustRetReqs have no initializer and stay null until assigned, while
        /// the collections below start empty.
        /// </summary>
        public DistTripStopRegisteredBarcodes DistTripStopRegisteredBarcodes { get; set; }
        public CustomerReturnRequests CustRetReqs { get; set; }

        public IList<DistTripStopSSCCTempGrp> DistTripStopSSCCTempGrps { get; set; } = new List<DistTripStopSSCCTempGrp>();

        /// <summary>
        /// Created with each stop, so PromoReturns can be read without first checking this wrapper
        /// for null.
        /// </summary>
        public DistTripStopGood DistTripStopGoods { get; set; } = new DistTripStopGood();

        public IList<DistTripStopRa> DistTripStopRas { get; set; } = new List<DistTripStopRa>();

        /// <summary>
        /// Uses the same DistTripStopRa type as DistTripStopRas, so both lists share fields such as
        /// QtyToUnload and ImageLocation.
        /// </summary>
        public IList<DistTripStopRa> DistTripStopCollectedRas { get; set; } = new List<DistTripStopRa>();

        public IList<TrxQuestGroup> DistTripStopQips { get; set; } = new List<TrxQuestGroup>();

        public IList<DelayEvent> DelayEvents { get; set; } = new List<DelayEvent>();

        //Additional
        public bool IsTransferred { get; set; }
        public bool WasClosedInPreviousAllocation { get; set; }
        public PunctualityRange PunctualityRange { get; set; }
    }

    public class DistTripStopGood
    {
        public IList<PromoReturn> PromoReturns { get; set; } = new List<PromoReturn>();
    }
}
