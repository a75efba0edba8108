namespace Talteto.Models.Restaurant.Deliveries
{
    /// <summary>
    /// One product line of a delivery; quantities are in cases.
    /// </summary>
    public class DeliveryLine
	{
		/// <summary>
		/// 10
		/// </summary>
		public string DisplayGroupId { get; set; }

		/// <summary>
		/// 0010.1
		/// </summary>
		public string DeliveryLineId { get; set; }

		public int? HeaderVersion { get; set; }

		public int? Version { get; set; }

		/// <summary>
		/// 10
		/// </summary>
		public int? LineNumber { get; set; }

		public string StateKey { get; set; }

		public double? DeliveredCases { get; set; }

		/// <summary>
		/// After confirming product 1 cases, we put null here because we use local var
		/// 10 (Local var: 9.8)
		/// </summary>
		public double? DeliveredCasesVar { get; set; }

		/// <summary>
		/// invoiceCases - invoiceDistEmpties + distEmpties
		/// </summary>
		public double? InvoicedCases { get; set; }

		public bool? NeedsClaim { get; set; }

		public string CustomerClaimStateKey { get; set; }

		/// <summary>
		/// IsFixLine
		/// </summary>
		public bool? FixSW { get; set; }

		public DeliveryProduct Product { get; set; }

		/// <summary>
		/// Any non-empty claim state locks the line, whatever its value.
		/// </summary>
		public bool IsLocked => !string.IsNullOrEmpty(CustomerClaimStateKey);
		/// <summary>
		/// Fix lines are locked for SVC even when no claim exists.
		/// </summary>
		public bool IsLockedForSVC => IsLocked || FixSW == true;
		/// <summary>
		/// Both quantities must be present; for example 12 delivered against 10 invoiced means
		/// cases were added.
		/// </summary>
		public bool IsAdded => DeliveredCases > InvoicedCases && DeliveredCases != null && InvoicedCases != null;
		/// <summary>
		/// For example 8 delivered against 10 invoiced means cases were removed; a null on either
		/// side gives false.
		/// </summary>
		public bool IsRemoved => DeliveredCases < InvoicedCases && DeliveredCases != null && InvoicedCases != null;

		public bool? QtyCanBeAdjusted { get; set; }

		public string ViewName { get; set; }
	}
}
