/*
 * Mirrors DeliveryLine's quantities, versions and flags along with a product snapshot. It omits
 * DisplayGroupId, StateKey, CustomerClaimStateKey, ViewName and every computed lock and added or
 * removed flag.
 */
namespace Talteto.Models.Restaurant.Deliveries
{
	public class DeliveryLineLocalStorageItem
	{
		public int? HeaderVersion { get; set; }

		public int? Version { get; set; }

		public int? LineNumber { get; set; }

		public double? DeliveredCasesVar { get; set; }

		public bool? FixSW { get; set; }

		public bool? NeedsClaim { get; set; }

		public bool? QtyCanBeAdjusted { get; set; }

		public string DeliveryLineId { get; set; }

		public double? DeliveredCases { get; set; }

		public double? InvoicedCases { get; set; }

		public DeliveryProductLocalStorageItem DeliveryProduct { get; set; }
	}
}
