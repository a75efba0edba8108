/*
 * Three scan kinds numbered 0 to 2; SafeBags is the default.
 */
namespace Talteto.Models.Enums
{
	public enum ScanType
	{
		SafeBags,
		Returns,
		Empties
	}
}
