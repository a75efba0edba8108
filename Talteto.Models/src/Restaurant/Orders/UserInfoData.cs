/*
 * Info record held in CustomerOrderLine.OrderException: a category, a reference type and a
 * reference key.
 */
namespace Talteto.Models.Restaurant.Orders
{
    public class UserInfoData
    {
        public string InfoCategory { get; set; }

        public string InfoRefType { get; set; }

        public string InfoRefKey { get; set; }

    }

}
