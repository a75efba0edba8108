/*
 * Identifies one delivered line by its keys, date and invoiced quantities.
 */
using System;

namespace Talteto.Models.Restaurant.Deliveries
{
	public class DeliveryItem
	{
		public string DeliveryLineId { get; set; }
		public string DeliveryKey { get; set; }
		public DateTime? DeliveryDate { get; set; }
		public string SuKey { get; set; }
		public double? InvoiceCases { get; set; }
		public double? InvoiceUnits { get; set; }
		public string DisplaySuKey { get; set; }

		/// <summary>
		/// Prefers DisplaySuKey and falls back to SuKey when DisplaySuKey is null or empty.
		/// </summary>
		public string ConsolidatedSuKey => string.IsNullOrEmpty(DisplaySuKey) ? SuKey : DisplaySuKey;
	}
}
