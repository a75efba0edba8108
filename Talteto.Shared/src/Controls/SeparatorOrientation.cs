/*
 * The two orientations, vertical and horizontal, that a separator can take.
 */
namespace Talteto.Shared.Controls
{
    public enum SeparatorOrientation
    {
		Vertical,
		Horizontal
    }
}
