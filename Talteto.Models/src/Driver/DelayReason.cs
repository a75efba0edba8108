/*
 * A delay reason with a nullable id, a key, and long and short descriptions.
 */
namespace Talteto.Models.Driver
{
    public class DelayReason
    {
        public long? DelayReasonId { get; set; }
        public string DelayReasonKey { get; set; }
        public string LongDescr { get; set; }
        public string ShortDescr { get; set; }
    }
}
