/*
 * Quantity limits and switches for ordering: an optional minimum, maximum and factor, and three
 * nullable flags.
 */
namespace Talteto.Models.Restaurant.Orders
{
    public class QuantityRuleSet
    {
        public int? MinimumQty { get; set; }

        public int? MaximumQty { get; set; }

        public int? Factor { get; set; }

        public bool? FixSW { get; set; }

        public bool? AddSW { get; set; }

        public bool? CutSW { get; set; }
    }
}
