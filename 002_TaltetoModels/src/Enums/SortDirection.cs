namespace Talteto.Models.Enums
{
	public enum SortDirection
	{
		/// <summary>
		/// Ascending is 0, so an unset direction sorts ascending rather than None.
		/// </summary>
		Ascending,
		Descending,
        None
	}
}
