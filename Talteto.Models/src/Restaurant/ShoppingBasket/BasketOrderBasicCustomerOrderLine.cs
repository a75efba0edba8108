/*
 * Holds a customer order line's id, ordered quantity and version; every field is nullable.
 */
using System;
namespace Talteto.Models.Restaurant.ShoppingBasket
{
    public class BasketOrderBasicCustomerOrderLine
    {
        public long? CustOrdLineId { get; set; }
        public double? QtyOrd { get; set; }
        public int? Version { get; set; }
    }
}
