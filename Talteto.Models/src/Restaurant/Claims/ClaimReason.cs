/*
 * Describes one claim reason with its ordering, default values and credit-or-debit marker, and
 * owns its specification groups.
 */
using System.Collections.Generic;

namespace Talteto.Models.Restaurant.Claims
{
    /// <summary>
    /// ClaimReason may have different specifications that are stored in SpecificationGroups.
    /// </summary>
    public class ClaimReason
	{
		public int? ReasonId { get; set; }
		public string ReasonKey { get; set; }
		public string LongDescription { get; set; }
		public int? Sequence { get; set; }
		public string DefaultDeliUp { get; set; }
		public string DefaultDeliDown { get; set; }
		public string CreditOrDebit { get; set; }
		/// <summary>
		/// Held as a string rather than a bool, so callers must compare its text because no
		/// conversion happens here.
		/// </summary>
		public string IsCancelReason { get; set; }

		public List<ClaimSpecificationGroup> SpecificationGroups { get; set; } = new List<ClaimSpecificationGroup>();
	}
}
