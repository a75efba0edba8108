/*
 * Gathers the mapped basket lines for one customer order id; the line list starts empty.
 */
using System.Collections.Generic;
namespace Talteto.Models.Restaurant.ShoppingBasket
{
    public class BasketOrderLinesToCustomerOrder
    {
        public long? CustOrdId { get; set; }
        public List<BasketOrderLineToCustomerOrderLine> BasketOrdLines { get; set; } = new List<BasketOrderLineToCustomerOrderLine>();
    }
}
