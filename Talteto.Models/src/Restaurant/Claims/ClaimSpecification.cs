namespace Talteto.Models.Restaurant.Claims
{
    /// <summary>
    /// ClaimSpecification is a part of ClaimReason and can be grouped into groups.
    /// </summary>
    public class ClaimSpecification
	{
		public int? SpecificationId { get; set; }
		public string SpecificationKey { get; set; }
		public string LongDescription { get; set; }
		public int? Sequence { get; set; }
		public bool? IsMandatory { get; set; }
		/// <summary>
		/// Null means no limit is given here.
		/// </summary>
		public int? MaxNoReoccurence { get; set; }
		public string DataType { get; set; }
		public string RequestText { get; set; }
		/// <summary>
		/// The answer the user entered, held as text whatever DataType says.
		/// </summary>
		public string SpecificationValue { get; set; }
		public int? Version { get; set; }
	}
}
