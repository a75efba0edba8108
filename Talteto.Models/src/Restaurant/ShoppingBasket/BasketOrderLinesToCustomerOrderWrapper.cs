/*
 * Pairs the basket summary header with the groups of lines for each customer order; the group list
 * starts empty.
 */
using System.Collections.Generic;
namespace Talteto.Models.Restaurant.ShoppingBasket
{
    public class BasketOrderLinesToCustomerOrderWrapper
    {
        public BasketOrderHeader BasketOrderHeader { get; set; }
        public List<BasketOrderLinesToCustomerOrder> CustOrds { get; set; } = new List<BasketOrderLinesToCustomerOrder>();
    }
}
