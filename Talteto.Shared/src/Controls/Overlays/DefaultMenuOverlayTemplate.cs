using Xamarin.Forms;

namespace Talteto.Shared.Controls.Overlays
{
    /// <summary>
    /// Menu overlay: the overlay content at the bottom of a dimmed background.
    /// </summary>
    public class DefaultMenuOverlayTemplate : ContentView
    {
        public DefaultMenuOverlayTemplate()
        {
            BackgroundColor = Color.FromRgba(0, 0, 0, 0.6);
            Content = new ContentPresenter { VerticalOptions = LayoutOptions.End };
        }
    }
}
