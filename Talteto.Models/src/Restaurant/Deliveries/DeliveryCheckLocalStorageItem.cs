/*
 * Stores one delivery check entry with its quantity, SSCC data, sequence number and a snapshot of
 * its delivery line. DeliveryCheckType defaults to Check.
 */
using Talteto.Models.Enums;

namespace Talteto.Models.Restaurant.Deliveries
{
	public class DeliveryCheckLocalStorageItem
	{
		public string CNSItemID { get; set; }

		public double Quantity { get; set; }

		public string Sscc { get; set; }

		public int SequenceNumber { get; set; }

		public bool MultipleSscc { get; set; }

		public string SSCCDisplay { get; set; }

		public DeliveryCheckType DeliveryCheckType { get; set; } = DeliveryCheckType.Check;

		public DeliveryLineLocalStorageItem DeliveryLine { get; set; }
	}
}
