/*
 * Links an order group key to a delivery by id.
 */
namespace Talteto.Models.Restaurant.Deliveries
{
    public class DeliveryOrderGroup
	{
		public string Id { get; set; }

		public string CustomerOrderGroupKey { get; set; }
		public string DeliveryId { get; set; }
	}
}
