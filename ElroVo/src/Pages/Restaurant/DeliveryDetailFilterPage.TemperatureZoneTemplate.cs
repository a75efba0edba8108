/*
 * Builds the view for one temperature zone filter entry: a tappable rounded panel that shows an
 * icon and a text label. The entry's IsActive value switches both the panel and the label to their
 * selected styles. Tapping the panel sends the entry to the page view model's toggle command.
 * Styles and the converter are looked up in the page's resources first, then in the application's
 * resources.
 */
using Talteto.Shared.Pages;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;

namespace ElroVo.Pages.Restaurant
{
    public partial class DeliveryDetailFilterPage : BasePage
    {
        /// <summary>
        /// Each call builds a new, unshared view tree, so the method can act as a data template
        /// factory. The bound item must expose Key, Value and IsActive.
        /// </summary>
        private object LoadDataTemplate()
        {
            var tapGestureRecognizer = new TapGestureRecognizer();
            // The source is the page itself, so the path reaches the page's view model. The item's
            // own binding context has no such command.
            tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ToggleTemperatureZoneCommand", source: this));
            // The "." path passes the whole bound item as the command parameter.
            tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

            var iconLabel = new Label
            {
                Style = (Style)GetStaticResource("input_filter_icon")
            };
            // The converter turns the zone's Key into the icon's text.
            iconLabel.SetBinding(Label.TextProperty, new Binding("Key", converter: (IValueConverter)GetStaticResource("TemperatureZoneIconConverter")));

            var valueLabel = new Label
            {
                Style = (Style)GetStaticResource("input_filter_label"),
                Triggers =
                {
                    new DataTrigger (typeof(Label))
                    {
                        // When IsActive matches, the trigger replaces the whole Style. When it
                        // stops matching, the earlier style comes back.
                        Binding = new Binding("IsActive"),
                        Value = "true",
                        Setters =
                        {
                            new Setter
                            {
                                Property = Xamarin.Forms.VisualElement.StyleProperty,
                                Value = (Style)GetStaticResource("input_filter_label_selected")
                            }
                        }
                    }
                }
            };
            valueLabel.SetBinding(Label.TextProperty, new Binding("Value"));

            return new PancakeView
            {
                Style = (Style)GetStaticResource("input_filter"),
                GestureRecognizers =
                {
                    tapGestureRecognizer
                },
                Margin = new Thickness(0, 0, 0, 12),
                Triggers =
                {
                    new DataTrigger (typeof(PancakeView))
                    {
                        Binding = new Binding("IsActive"),
                        Value = "true",
                        Setters =
                        {
                            new Setter
                            {
                                Property = Xamarin.Forms.VisualElement.StyleProperty,
                                Value = (Style)GetStaticResource("input_filter_selected")
                            }
                        }
                    }
                },
                Content = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    VerticalOptions = LayoutOptions.Center,
                    Children =
                    {
                        iconLabel,
                        valueLabel
                    }
                }
            };
        }

        /// <summary>
        /// If the key is in neither dictionary, the application dictionary's indexer throws.
        /// </summary>
        private object GetStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
