/*
 * One returnable material line with ids, MatKey, descriptions, ordered and returned quantities
 * with their unit keys, and Ind2suConv with IndUomKey; every numeric field is nullable.
 */
namespace Talteto.Models.Driver
{
    public class ReturnableGood
    {
        public long? PromoQuestMatId { get; set; }
        public long? PromoQuestDetId { get; set; }

        public string MatKey { get; set; }

        public string ShortDescr { get; set; }

        public string LongDescr { get; set; }

        public double? QtyOrd { get; set; }

        public string QtyUomKey { get; set; }

        public double? QtyReturned { get; set; }

        public string UomKey { get; set; }

        public double? Ind2suConv { get; set; }

        public string IndUomKey { get; set; }

    }
}
