/*
 * Exposes the status bar height as read-only and a settable flag for a light status bar.
 */
namespace Talteto.Shared.Interfaces
{
	public interface IStatusBar
	{
		float StatusbarHeight { get; }
		bool HasLightStatusBar { get; set; }
	}
}
