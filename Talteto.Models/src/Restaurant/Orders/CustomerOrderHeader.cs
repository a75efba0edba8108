/*
 * Customer-order data of an OrderHeader; OrderHeader.TimerState counts down to OrderDate.
 */
using System;

namespace Talteto.Models.Restaurant.Orders
{
    public class CustomerOrderHeader
    {
        public DateTime? OrderDate { get; set; }
        public bool? CanBeConfirmed { get; set; }
    }
}
