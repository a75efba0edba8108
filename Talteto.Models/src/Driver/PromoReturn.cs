/*
 * Return entry keyed by QuestId, with descriptions, a return period whose start and end dates are
 * nullable, and ReturnableGood lines that start as an empty list.
 */
using System;
using System.Collections.Generic;

namespace Talteto.Models.Driver
{
    public class PromoReturn
    {
        public long? QuestId { get; set; }
        public string ShortDescr { get; set; }
        public string LongDescr { get; set; }
        public DateTime? StartRetPeriod { get; set; }
        public DateTime? EndRetPeriod { get; set; }

        public IList<ReturnableGood> ReturnableGoods { get; set; } = new List<ReturnableGood>();

    }
}
