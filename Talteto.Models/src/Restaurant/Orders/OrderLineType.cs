/*
 * String codes for the two order line kinds, held as exact uppercase text.
 */
namespace Talteto.Models.Restaurant.Orders
{
    public static class OrderLineType
    {
        public const string CustomerOrderLine = "CUSTORDLINE";
        public const string DistributionOrderline = "DISTORDLINE";
    }
}
