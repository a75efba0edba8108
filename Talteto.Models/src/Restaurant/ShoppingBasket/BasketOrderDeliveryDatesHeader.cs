/*
 * Holds the basket lines in error beside the delivery dates and their customer orders; both lists
 * start empty.
 */
using System.Collections.Generic;
namespace Talteto.Models.Restaurant.ShoppingBasket
{
    public class BasketOrderDeliveryDatesHeader
    {
        public List<BasketOrderLineError> ErrorBasketOrderLines { get; set; } = new List<BasketOrderLineError>();
        public List<BasketOrderDeliveryDate> DeliveryDates { get; set; } = new List<BasketOrderDeliveryDate>();
    }
}
