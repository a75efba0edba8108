/*
 * Repeat settings of a local event: an interval with its date unit, and end settings held in Ends,
 * EndsOn and EndsAfterXTimes.
 */
using System;
namespace Talteto.Models.Restaurant.Events
{
    public class LocalEventCycle
    {
        public string LocalEventCylceId { get; set; }

        public int? RepeatEvery { get; set; }

        public string RepeatDateUnit { get; set; }

        public string Ends { get; set; }

        public DateTime? EndsOn { get; set; }

        public int? EndsAfterXTimes { get; set; }

    }
}
