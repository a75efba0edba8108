/*
 * One returned quantity with its unit key, linked by PromoQuestDetId. All three fields are
 * nullable.
 */
using Newtonsoft.Json;

namespace Talteto.Models.Driver
{
    public class TrxPromoReturn
    {
        public long? PromoQuestDetId { get; set; }
        public string QtyUomKey { get; set; }
        public double? QtyReturned { get; set; }
    }
}
