/*
 * A keyed punctuality range tied to a DistBc, bounded by lower and upper minute values that may
 * each be null.
 */
namespace Talteto.Models.Driver
{
    public class DelayPunctualityRange
    {
        public long? PunctualityRangeId { get; set; }
        public string PunctualityRangeKey { get; set; }
        public DistBc DistBc { get; set; }
        public int? LowerRangeMinutes { get; set; }
        public int? UpperRangeMinutes { get; set; }
    }
}
