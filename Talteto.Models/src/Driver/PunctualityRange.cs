/*
 * Holds a lower and an upper bound, each as a nullable date and a nullable minute count, all null
 * by default.
 */
using System;

namespace Talteto.Models.Driver
{
    public class PunctualityRange
    {
        public DateTime? LowerRangeDate { get; set; }
        public int? LowerRangeMinutes { get; set; }
        public DateTime? UpperRangeDate { get; set; }
        public int? UpperrangeMinutes { get; set; }
    }
}
