/*
 * Reason reference inside DelayEventRequest, holding a nullable id and free reason text.
 */
namespace Talteto.Models.Driver
{
    public class DelayReasonId
    {
        public long? DelayReasonId1 { get; set; }
        public string DelayReasonText { get; set; }
    }
}
