/*
 * Severities numbered from INFORMATION at 0 to FATAL_ERROR at 2, so they sort in the order
 * written.
 */
namespace Talteto.Models.Enums
{
	public enum ValidationSeverityType
	{
		INFORMATION,
		WARNING,
		FATAL_ERROR
	}
}
