using Xamarin.Forms;

namespace Talteto.Shared.Controls.Overlays
{
    /// <summary>
    /// Error overlay: the page model's ErrorTitle and ErrorMessage, and a button that runs
    /// ErrorButtonCommand, above the overlay content.
    /// </summary>
    public class ErrorOverlayTemplate : ContentView
    {
        public ErrorOverlayTemplate()
        {
            var title = new Label { HorizontalTextAlignment = TextAlignment.Center, FontAttributes = FontAttributes.Bold };
            title.SetBinding(Label.TextProperty, "ErrorTitle");
            var message = new Label { HorizontalTextAlignment = TextAlignment.Center };
            message.SetBinding(Label.TextProperty, "ErrorMessage");
            var button = new Button();
            button.SetBinding(Button.TextProperty, "ErrorButtonText");
            button.SetBinding(Button.CommandProperty, "ErrorButtonCommand");

            BackgroundColor = Color.FromRgba(0, 0, 0, 0.6);
            Content = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Padding = 24,
                Children = { title, message, new ContentPresenter(), button }
            };
            // A control template's root takes no binding context from the templated view: its content binds to the view's.
            Content.SetBinding(BindingContextProperty, new Binding("BindingContext", source: RelativeBindingSource.TemplatedParent));
        }
    }
}
