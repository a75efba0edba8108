/*
 * Four uppercase string codes for order states. String comparison with them is case-sensitive by
 * default.
 */
namespace Talteto.Models.Restaurant.Orders
{
    public static class OrderStateKeyType
    {
        public const string Open = "OPEN";
        public const string Fixed = "FIXED";
        public const string Transferred = "TRANSFERRED";
        public const string Cancelled = "CANCELLED";
    }
}
