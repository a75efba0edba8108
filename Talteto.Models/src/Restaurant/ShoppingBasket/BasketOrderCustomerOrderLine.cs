/*
 * Holds an order line's int id, ordered quantity and version; all are nullable.
 */
using System;
namespace Talteto.Models.Restaurant.ShoppingBasket
{
    public class BasketOrderCustomerOrderLine
    {
        public int? CustomerOrderLineId { get; set; }
        public double? QuantityOrdered { get; set; }
        public int? Version { get; set; }
    }
}
