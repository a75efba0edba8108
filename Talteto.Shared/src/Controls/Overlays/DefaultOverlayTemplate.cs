using Xamarin.Forms;

namespace Talteto.Shared.Controls.Overlays
{
    /// <summary>
    /// Plain overlay: the overlay content centred on a dimmed background.
    /// </summary>
    public class DefaultOverlayTemplate : ContentView
    {
        public DefaultOverlayTemplate()
        {
            BackgroundColor = Color.FromRgba(0, 0, 0, 0.6);
            Content = new ContentPresenter { VerticalOptions = LayoutOptions.Center, Margin = 24 };
        }
    }
}
