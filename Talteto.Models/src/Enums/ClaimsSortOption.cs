namespace Talteto.Models.Enums
{
	public enum ClaimsSortOption
	{
		/// <summary>
		/// First member, so ClaimId is the default sort.
		/// </summary>
		ClaimId,
		Status,
		Invoice,
		Quantity,
		ProductName,
		ClaimReason,
		/// <summary>
		/// No sort: the claims keep the order they came in.
		/// </summary>
		None
	}
}
