/*
 * Groups customer orders under one delivery date; the order list starts empty, not null.
 */
using System;
using System.Collections.Generic;
namespace Talteto.Models.Restaurant.ShoppingBasket
{
    public class BasketOrderDeliveryDate
    {
        public DateTime? DeliveryDate { get; set; }
        public List<BasketOrderCustomerOrder> CustomerOrders { get; set; } = new List<BasketOrderCustomerOrder>();
    }
}
