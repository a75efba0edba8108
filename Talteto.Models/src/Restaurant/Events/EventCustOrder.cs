/*
 * Summary of one customer order linked to an event: line count, price and SU sums, state, group,
 * push and currency keys, and its trip id.
 */
namespace Talteto.Models.Restaurant.Events
{
    public class EventCustOrder
    {
        public int CustOrdId { get; set; }
        public int CustOrdLineCount { get; set; }
        public decimal SumPrice { get; set; }
        public int SumSU { get; set; }
        public string StateKey { get; set; }
        public string CustOrdGrpKey { get; set; }
        public int CustTripId { get; set; }
        public string PushQualifier { get; set; }
        public string CurrencyKey { get; set; }
    }
}
