namespace Talteto.Models.Enums
{
	/// <summary>
	/// How a barcode is entered on the scan page: through the camera or typed by hand.
	/// </summary>
	public enum ScannerType
	{
		Camera,
		Manual
	}
}
