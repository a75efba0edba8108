/*
 * Transaction trip with a nullable id, an allocation time and a display state key.
 */
using System;

namespace Talteto.Models.Driver
{
    public class TrxTrip
    {
        public long? TrxTripId { get; set; }
        public DateTime? Allocationtime { get; set; }
        public string DisplayStateKey { get; set; }
    }
}
