using Xamarin.Forms;

namespace Talteto.Shared.Controls.Overlays
{
    /// <summary>
    /// Busy overlay: a running indicator with the page model's OverlayTitle above the overlay
    /// content.
    /// </summary>
    public class BusyOverlayTemplate : ContentView
    {
        public BusyOverlayTemplate()
        {
            var title = new Label { HorizontalTextAlignment = TextAlignment.Center };
            title.SetBinding(Label.TextProperty, "OverlayTitle");

            BackgroundColor = Color.FromRgba(0, 0, 0, 0.6);
            Content = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Padding = 24,
                Children = { new ActivityIndicator { IsRunning = true }, title, new ContentPresenter() }
            };
            // A control template's root takes no binding context from the templated view: its content binds to the view's.
            Content.SetBinding(BindingContextProperty, new Binding("BindingContext", source: RelativeBindingSource.TemplatedParent));
        }
    }
}
