namespace Talteto.Models.Enums
{
	public enum SortDirection
	{
		/// <summary>
		/// Ascending is 0, so an unset direction sorts ascending rather than None.
		/// </summary>
		Ascending,
		Descending,
        None,
        // Other spellings the callers use for the same directions.
        ASC = Ascending,
        Asc = Ascending,
        Up = Ascending,
        DESC = Descending,
        Desc = Descending,
        NONE = None,
        Unsorted = None
	}
}
