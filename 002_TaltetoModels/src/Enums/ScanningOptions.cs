namespace Talteto.Models.Enums
{
	public enum ScanningOptions
	{
		/// <summary>
		/// Scanned is 0 and so the default.
		/// </summary>
		Scanned,
		AlreadyScanned,
		NotInTheList
	}
}
