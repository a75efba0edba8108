using System.Collections.Generic;

namespace Talteto.Models.Restaurant.Claims
{
    /// <summary>
    /// ClaimSpecification part of ClaimSpecificationGroup
    /// </summary>
    public class ClaimSpecificationGroup
	{
		/// <summary>
		/// Carries the ordered specifications of a claim reason.
		/// </summary>
		public int? SpecificationGroupId { get; set; }
		public string SpecificationGroupKey { get; set; }
		public string LongDescription { get; set; }
		public int? Sequence { get; set; }
		/// <summary>
		/// Use to show the group if true.
		/// </summary>
		public bool Skip { get; set; }

		/// <summary>
		/// Order comes from Sequence and not from list position.
		/// </summary>
		public List<ClaimSpecification> ClaimSpecifications { get; set; } = new List<ClaimSpecification>();
	}
}
