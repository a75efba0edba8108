/*
 * Builds the item template for temperature-zone filter cards. Each card shows an icon and a name,
 * and switches to selected styles while the item's IsActive is true. Tapping a card sends that
 * item to the page view model's ToggleTemperatureZoneCommand. Styles and the icon converter come
 * from FindResource, which checks page resources before application resources.
 */
using Talteto.Shared.Pages;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    public partial class DistributionOrderDetailFilterPage : BasePage
    {
        private DataTemplate CreateTemperatureZoneTemplate()
        {
            // The factory runs once per displayed item, so every item gets its own views, gesture
            // recognizer and triggers.
            return new DataTemplate(() =>
            {
                var zoneView = new PancakeView
                {
                    Margin = new Thickness(0, 0, 0, 12),
                    Style = (Style)FindResource("input_filter")
                };

                var tapGesture = new TapGestureRecognizer();
                // The binding source is the page, so the path reaches the page view model rather
                // than the item, which is the card's own BindingContext.
                tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ToggleTemperatureZoneCommand", source: this));
                // The "." path passes the whole bound item as the command parameter.
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                zoneView.GestureRecognizers.Add(tapGesture);

                // While IsActive is true, the trigger swaps in the selected style. When it turns
                // false, the style set in the initializer above comes back.
                var zoneSelectedTrigger = new DataTrigger(typeof(PancakeView))
                {
                    Binding = new Binding("IsActive"),
                    Value = true
                };
                zoneSelectedTrigger.Setters.Add(new Setter
                {
                    Property = VisualElement.StyleProperty,
                    Value = FindResource("input_filter_selected")
                });
                zoneView.Triggers.Add(zoneSelectedTrigger);

                var content = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    VerticalOptions = LayoutOptions.Center
                };

                var iconLabel = new Label();
                iconLabel.SetBinding(Label.TextProperty, new Binding("Key", converter: (IValueConverter)FindResource("TemperatureZoneIconConverter")));
                iconLabel.Style = (Style)FindResource("input_filter_icon");
                content.Children.Add(iconLabel);

                var nameLabel = new Label();
                nameLabel.SetBinding(Label.TextProperty, new Binding("Value"));
                nameLabel.Style = (Style)FindResource("input_filter_label");

                // The card's trigger only restyles the card, so the name label needs its own
                // trigger to change with it.
                var labelSelectedTrigger = new DataTrigger(typeof(Label))
                {
                    Binding = new Binding("IsActive"),
                    Value = true
                };
                labelSelectedTrigger.Setters.Add(new Setter
                {
                    Property = VisualElement.StyleProperty,
                    Value = FindResource("input_filter_label_selected")
                });
                nameLabel.Triggers.Add(labelSelectedTrigger);
                content.Children.Add(nameLabel);

                zoneView.Content = content;
                return zoneView;
            });
        }

        private object FindResource(string key)
        {
            // Page resources win over application resources with the same key. A key found in
            // neither makes the indexer throw.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;

            return Application.Current.Resources[key];
        }
    }
}
