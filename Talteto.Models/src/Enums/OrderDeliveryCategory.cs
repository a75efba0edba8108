/*
 * ProposedOrders starts at 1 and the next five follow up to 6, which leaves 0 to Unknown, the
 * default. The last three names alias delivery values.
 */
namespace Talteto.Models.Enums
{
    public enum OrderDeliveryCategory
    {
        ProposedOrders = 1,
        OrderRevision,
        OrderRevisionClosed,
        DeliveryOnItsWay,
        DeliveryArrived,
        DeliveryAccepted,
        Unknown = 0,
        OnItsWay = DeliveryOnItsWay,
        Arrived = DeliveryArrived,
        Accepted = DeliveryAccepted
    }
}
