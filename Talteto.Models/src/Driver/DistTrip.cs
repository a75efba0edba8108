/*
 * Full trip record holding identifiers, display state, planned load, departure and return times,
 * status switches, start and end DC, two driver slots, truck, trailer, a ForwDistBusp, the trip's
 * stops, allocation info and ramp strings.
 */
using System;
using System.Collections.Generic;
using Talteto.Models.Driver;

namespace Talteto.Models.Driver
{
    public class DistTrip
    {
        public long? DistTripId { get; set; }

        public string DistTripErpKey { get; set; }

        public string DistTripKey { get; set; }

        public string RouteKey { get; set; }

        public string DisplayStateKey { get; set; }

        public string DistTripLongDescr { get; set; }

        public string DistTripShortDescr { get; set; }

        public DateTime? PlannedDepartDate { get; set; }

        public DateTime? PlannedLoadDate { get; set; }

        public DateTime? PlannedReturnDate { get; set; }

        public string DistTripText { get; set; }

        /// <summary>
        /// These switches are nullable bools, so null must be handled apart from false.
        /// </summary>
        public bool? LoadNextDrivSw { get; set; }

        public bool? LoadedSw { get; set; }

        public bool? ClosedSw { get; set; }

        public DC StartDC {get; set;}

        public DC EndDC { get; set; }

        /// <summary>
        /// Two independent driver slots, and either one may be null.
        /// </summary>
        public DriverDistEmpl DriverDistEmpl1 { get; set; }

        public DriverDistEmpl DriverDistEmpl2 { get; set; }

        public DistTruck DistTruck { get; set; }

        public DistTrailer DistTrailer { get; set; }

        public DistBusp ForwDistBusp { get; set; }
        
        public string LoaderType { get; set; }

        /// <summary>
        /// Has no initializer, so it is null until assigned, unlike the child lists inside
        /// DistTripStop.
        /// </summary>
        public IList<DistTripStop> DistTripStops { get; set; }

        public AllocationInfo AllocationInfo { get; set; }

        public string DistTruckRamp { get; set; }
        public string DistTrailerRamp { get; set; }
    }
}
