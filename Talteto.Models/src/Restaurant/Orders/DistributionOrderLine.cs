/*
 * Distribution-order details of an order line: Ponor, update count, and the ordered, last revised
 * and revised amounts.
 */
using System;

namespace Talteto.Models.Restaurant.Orders
{
    public class DistributionOrderLine
    {
        public DateTime? Ponor { get; set; }
        public int? TotalUpdates { get; set; }
        public double? OrderedAmount { get; set; }
        public double? LastRevisedAmount { get; set; }
        public double? RevisedAmount { get; set; }
    }
}
