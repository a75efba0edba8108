/*
 * Customer-order details of an order line: the proposed and Cloc quantities, on-hand, waste and
 * usage figures, the open delivery quantity, the last delivery date, and an optional exception
 * record. SafetyStockCoverage is held as text.
 */
using System;

namespace Talteto.Models.Restaurant.Orders
{
    public class CustomerOrderLine
    {
        public double? QtyProposed { get; set; }
        public double? QtyCloc { get; set; }
        public string SafetyStockCoverage { get; set; }
        public DateTime? PlanDate { get; set; }
        public DateTime? OnhandPostDate { get; set; }
        public double? Onhand { get; set; }
        public double? Waste { get; set; }
        public double? Usage7days { get; set; }
        public double? UsagePerDay { get; set; }
        public double? NRecUsageLastMonth { get; set; }
        public double? NRecAvgUsage3Month { get; set; }
        public double? OpenQtyDeli { get; set; }
        public DateTime? LastDeliveryDate { get; set; }
        public UserInfoData OrderException { get; set; }
    }
}
