/*
 * Outcome codes for an assignment; OK is 0 and so the default value.
 */
namespace Talteto.Models.Enums
{
	public enum AssignableInfo
	{
		OK,
		ALREADY_ASSIGNED,
		NO_FREE_SEAT,
		TRIP_NOT_FOUND
	}
}
