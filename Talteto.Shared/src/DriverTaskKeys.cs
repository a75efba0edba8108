/*
 * Task keys for driver trips, trip stops and the summary. Trip and stop keys are dot-separated
 * paths that start with TRIP or TRIPSTOP, and the later segments name the task.
 */
namespace Talteto.Shared
{
    public static class DriverTaskKeys
    {
        // Trip checkin and checkout
        public const string Trip_StartTrip = "TRIP.START_TRIP";
        public const string Trip_StopTrip = "TRIP.STOP_TRIP";
        /// <summary>
        /// Question tasks add one more segment to their parent key. For example, TRIP.START_TRIP
        /// plus .QUEST gives TRIP.START_TRIP.QUEST, and the stop questions extend TRIP.STOP_TRIP
        /// the same way.
        /// </summary>
        public const string Trip_TripStartQuestions = "TRIP.START_TRIP.QUEST";
        public const string Trip_TripEndQuestions = "TRIP.STOP_TRIP.STOP_QUEST";

        public const string Trip_Signoff = "TRIP.SIGNOFF";
        public const string Trip_Note = "TRIP.NOTE";
        public const string Trip_BarcodeDrop = "TRIP.BARCODE_DROP";
        /// <summary>
        /// Both checkout keys begin with the full Trip_BarcodeDrop value, so a prefix match on
        /// TRIP.BARCODE_DROP also matches them.
        /// </summary>
        public const string Trip_ChildAidCheckout = "TRIP.BARCODE_DROP_CHILDAIDBAG";
        public const string Trip_OneWayEmptyCheckout = "TRIP.BARCODE_DROP_ONEWAYEMPTY";
        public const string Trip_StartEndDC = "TRIP.START_ENDDC";

        // Trip Stop
        public const string TripStop_StartTripStop = "TRIPSTOP.START_TRIPSTOP";
        public const string TripStop_UnloadSSCC = "TRIPSTOP.UNLOAD_SSCC";
        public const string TripStop_PickupRA = "TRIPSTOP.PICKUP_RA";
        public const string TripStop_UnloadRA = "TRIPSTOP.UNLOAD_RA";
        public const string TripStop_OneWayEmpty = "TRIPSTOP.ONEWAYEMPTY";
        public const string TripStop_ChildAidBag = "TRIPSTOP.CHILDAIDBAG";
        /// <summary>
        /// QIP and its note carry the TRIPSTOP prefix. The summary key below is the bare string
        /// QIP, so it does not equal either of these.
        /// </summary>
        public const string TripStop_QIP = "TRIPSTOP.QIP";
        public const string TripStop_QIPNote = "TRIPSTOP.QIP_NOTE";
        public const string TripStop_PromoReturns = "TRIPSTOP.PICKUP_GOODS";
        public const string TripStop_Signoff = "TRIPSTOP.SIGNOFF";
        public const string TripStop_Depart = "TRIPSTOP.DEPART";
        public const string TripStop_InternalNote = "TRIPSTOP.INTERNAL_NOTE";
        public const string TripStop_CustomerNote = "TRIPSTOP.CUSTOMER_NOTE";

        // Summary
        public const string Summary_QIP = "QIP";
    }
}
