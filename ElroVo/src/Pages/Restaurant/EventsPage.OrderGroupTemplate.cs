/*
 * Builds the header template for the page's order groups. Each header is a horizontal row that
 * shows the group key and an icon glyph, and tapping the row runs a command. Styles come from
 * FindStyle, which looks in the page's resources first and then in the application's resources.
 */
namespace ElroVo.Pages.Restaurant
{
    using Talteto.Shared.Pages;
    using Xamarin.Forms;

    public partial class EventsPage : BasePage
    {
        private DataTemplate CreateOrderGroupHeaderTemplate()
        {
            return new DataTemplate(() =>
            {
                var container = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Style = FindStyle("popup_action_container")
                };

                var tapGesture = new TapGestureRecognizer();
                tapGesture.SetBinding(
                    TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.OpenSpecificDeliveryCommand", source: this));
                // The path "." passes the header's whole binding context, the group item, as the
                // command parameter.
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                container.GestureRecognizers.Add(tapGesture);

                var groupKeyLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.Start,
                    HorizontalTextAlignment = TextAlignment.End,
                    Style = FindStyle("popup_action_title")
                };
                groupKeyLabel.SetBinding(Label.TextProperty, "OrderGroupKey");
                container.Children.Add(groupKeyLabel);

                var orderIconLabel = new Label
                {
                    Margin = new Thickness(24, 0, 0, 0),
                    Text = "\uE91B",
                    Style = FindStyle("label_icon"),
                    FontSize = 10,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.End,
                    HorizontalOptions = LayoutOptions.EndAndExpand
                };
                // The icon shows only while HasAssocatedOrder is true.
                orderIconLabel.SetBinding(VisualElement.IsVisibleProperty, "HasAssocatedOrder");
                container.Children.Add(orderIconLabel);

                return container;
            });
        }

        private Style FindStyle(string key)
        {
            // A page resource hides an application resource with the same key. If the found value
            // is not a Style, the method returns null and does not go on to the application
            // resources.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value as Style;
            }

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value as Style;
            }

            // When neither dictionary has the key, the element gets a null style.
            return null;
        }
    }
}
