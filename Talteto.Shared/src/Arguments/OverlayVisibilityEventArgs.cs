/*
 * Carries a visibility flag set by its constructor, and does not derive from EventArgs.
 */
namespace Talteto.Shared.Arguments
{
    public class OverlayVisibilityEventArgs
    {
        public OverlayVisibilityEventArgs(bool isVisible)
        {
            IsVisible = isVisible;
        }

        public bool IsVisible { get; set; }
    }
}
