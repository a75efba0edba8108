/*
 * Four groups, 0 to 3. The aliases map extra names onto OpenOrder, Ordered and InDelivery, and
 * Delivered has none.
 */
namespace Talteto.Models.Enums
{
    public enum OrderDeliveryGroup
    {
        /// <summary>
        /// OpenOrder is 0 and so the default.
        /// </summary>
        OpenOrder,
        Ordered,
        InDelivery,
        Delivered,
        /// <summary>
        /// Confirmed equals InDelivery (2), so a switch cannot list both as case labels.
        /// </summary>
        Confirmed = InDelivery,
        UpcomingAutoSelection = OpenOrder,
        Upcoming = Ordered,
        Pending = OpenOrder,
        PackageBeingPreparedForShipment = Ordered,
        PackageBeingShipped = InDelivery
    }
}
