/*
 * Groups the verbose basket lines under one customer order with its id, group key and date; the
 * line list starts empty.
 */
using System;
using System.Collections.Generic;
namespace Talteto.Models.Restaurant.ShoppingBasket
{
    public class BasketOrderCustomerOrder
    {
        public int? CustomerOrderId { get; set; }
        public string CustomerOrderGroupKey { get; set; }
        public DateTime? OrderDate { get; set; }
        public List<BasketOrderLineVerbose> BasketOrderLines { get; set; } = new List<BasketOrderLineVerbose>();
    }
}
