/*
 * Sign-off states numbered 0 to 2, with Trip as the default value.
 */
namespace Talteto.Models.Enums
{
	public enum SignoffState
	{
		Trip,
		Stop,
		Pause
	}
}
