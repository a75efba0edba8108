/*
 * An order line's identity, version, number, state and origin, with its quantity rules, product,
 * and the customer-order and distribution-order detail objects. DisplayGroupId matches the id that
 * OrderDisplayGroup carries.
 */
using System;

namespace Talteto.Models.Restaurant.Orders
{
    /// <summary>
    /// Representation of a customer order line or a distribution
    /// order line.
    /// </summary>
    public class OrderLine
    {
        public string DisplayGroupId { get; set; }

        public string LineType { get; set; }

        public string LineId { get; set; }

        public int? Version { get; set; }

        public int? LineNumber { get; set; }

        public string StateKey { get; set; }

        public string Origin { get; set; }

        public QuantityRuleSet QuantityRuleSet { get; set; }

        public OrderProduct Product { get; set; }

        public CustomerOrderLine CustomerOrderLine { get; set; }

        public DistributionOrderLine DistributionOrderLine { get; set; }
    }
}
