/*
 * Wraps the promo return lines in a list that starts empty.
 */
using System.Collections.Generic;

namespace Talteto.Models.Driver
{
    public class TrxReturnableGoods
    {
        public IList<TrxPromoReturn> PromoReturns { get; set; } = new List<TrxPromoReturn>();
    }
}
