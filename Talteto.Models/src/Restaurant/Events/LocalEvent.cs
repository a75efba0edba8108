/*
 * Describes a local event with its dates, state keys, revenue impact, recurrence switch, audit
 * fields and version. It also derives two ids from dotted group keys.
 */
using System;
using System.Linq;

namespace Talteto.Models.Restaurant.Events
{
    public class LocalEvent
    {
        public int? LocalEventId { get; set; }
        public string LongDescr { get; set; }
        public string ShortDescr { get; set; }
        public DateTime? EventStartDate { get; set; }
        public DateTime? EventEndDate { get; set; }

        public string StateKey { get; set; }

        public double? RevenueImpactPercentage { get; set; }

        public string ActStateKey { get; set; }

        public string ClusterGrpKey { get; set; }

        /// <summary>
        /// Takes the text after the last dot, so "A.B.7" gives "7". A key with no dot comes back
        /// whole, and null gives "0". CategoryGrpId follows the same rule.
        /// </summary>
        public string ClusterGrpId => ClusterGrpKey == null ? "0" : ClusterGrpKey.Split('.').Last();

        public string CategoryGrpKey { get; set; }

        public string CategoryGrpId => CategoryGrpKey == null ? "0" : CategoryGrpKey.Split('.').Last();

        public bool? RecurringEventSw { get; set; }

        public DateTime? Dgen { get; set; }

        public string Ugen { get; set; }

        public int? Version { get; set; }
    }
}
