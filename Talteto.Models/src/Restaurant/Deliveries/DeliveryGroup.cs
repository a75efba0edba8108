/*
 * Carries a delivery group's header fields and classifies the group by comparing its date with the
 * current local time.
 */
using Talteto.Models.Enums;
using System;

namespace Talteto.Models.Restaurant.Deliveries
{
    public class DeliveryGroup
	{
		public long? Id { get; set; }

		/// <summary>
		/// 00080.SCCCP964689180005
		/// </summary>
		public string DeliveryId { get; set; }
		public DateTime? DeliveryDate { get; set; }
		public string CustomerOrderGroupKey { get; set; }
		public string DeliveryKey { get; set; }
		public int? DeliveryVersion { get; set; }
		public bool? CanBeConfirmed { get; set; }
		public bool? TimeFound { get; set; }
		public string ViewName { get; set; }

		/// <summary>
		/// Attribute used to sort Delivery Details by date only
		/// </summary>
		public OrderDeliveryCategory Category
		{
			get
			{
				// A null DeliveryDate becomes DateTime.MinValue and so counts as arrived. A date
				// equal to now also counts as arrived.
				return DeliveryDate.GetValueOrDefault() > DateTime.UtcNow.ToLocalTime()
					? OrderDeliveryCategory.DeliveryOnItsWay
					: OrderDeliveryCategory.DeliveryArrived;
			}
		}

        
    }
}
