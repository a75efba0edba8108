/*
 * View codes whose text equals the values in ViewName and CustomerReturnViewType.
 */
namespace Talteto.Models.Restaurant.Orders
{
    public static class OrderViewType
    {
        public const string History = "HISTORY";
        public const string Actual = "ACTUAL";
    }
}
