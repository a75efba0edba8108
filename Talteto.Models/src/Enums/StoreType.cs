namespace Talteto.Models.Enums
{
	public enum StoreType
	{
		/// <summary>
		/// LORREVEX is 0 and so the default.
		/// </summary>
		LORREVEX,
		TORMENEX
	}
}
