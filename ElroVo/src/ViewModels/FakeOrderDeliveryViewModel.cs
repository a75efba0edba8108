/*
 * Pairs an id string with an order delivery group status; a plain holder with no notification.
 */
using FreshMvvm;
using Talteto.Models.Enums;

namespace ElroVo.ViewModels
{
    public class FakeOrderDeliveryViewModel
    {
        public string Id { get; set; }
        public OrderDeliveryGroup Status { get; set; }
    }
}
