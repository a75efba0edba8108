/*
 * Plain data holders with no change notification: one describes an event shown in detail, with its
 * order, delivery date and status, and the other describes each order in its delivery.
 */
using System.Collections.Generic;
using Talteto.Models.Enums;

namespace ElroVo.ViewModels
{
    public class EventDetailViewModel
    {
        public string Title { get; set; }
        public int OrderId { get; set; }
        public string Classification { get; set; }
        public string DeliveryDate { get; set; }
        public string Status { get; set; }
        public bool ShowOrders { get; set; }
        public IList<OrderDeliveryViewModel> OrdersInDelivery { get; set; }
        public EventType Type { get; set; }
        public bool ShowViewOrder { get; set; }
        public string CustOrdGrp { get; set; }
        /// <summary>
        /// True when either the order list or the single order view is enabled, so one navigation
        /// control covers both cases.
        /// </summary>
        public bool ShowNavigateOrderDelivery => ShowOrders || ShowViewOrder;
    }

    public class OrderDeliveryViewModel
    {
        public bool HasAssocatedOrder { get; set; }
        public string OrderId { get; set; }
        public string OrderGroupKey { get; set; }
    }
}
