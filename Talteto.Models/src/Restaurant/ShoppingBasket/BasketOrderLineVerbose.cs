/*
 * A basket line within BasketOrderCustomerOrder: its quantity and version, its shipping unit, its
 * quantity rules and the linked customer order line.
 */
namespace Talteto.Models.Restaurant.ShoppingBasket
{
    public class BasketOrderLineVerbose
    {
        public double? QuantityOrdered { get; set; }
        public int? Version { get; set; }
        public BasketOrderShippingUnit Su { get; set; }
        public BasketOrderQuantityRuleSet QuantityRuleSet { get; set; }
        public BasketOrderCustomerOrderLine CustomerOrderLine { get; set; } 
    }
}
