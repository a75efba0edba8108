/*
 * A basket line listed in ErrorBasketOrderLines, with its quantity, version and shipping unit.
 */
namespace Talteto.Models.Restaurant.ShoppingBasket
{
    public class BasketOrderLineError
    {
        public double? QuantityOrdered { get; set; }
        public int? Version { get; set; }
        public BasketOrderShippingUnit Su { get; set; }
    }
}
