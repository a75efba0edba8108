/*
 * The six stages a touch action can report, from entering through pressing, moving, releasing,
 * exiting or cancelling.
 */
namespace Talteto.Shared.Effects
{
	public enum TouchActionType
	{
		Entered,
		Pressed,
		Moved,
		Released,
		Exited,
		Cancelled
	}
}
