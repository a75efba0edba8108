/*
 * Builds in code a tappable filter chip for one temperature-zone item exposing Key, Value and
 * IsActive: a PancakeView that wraps an icon label and a text label. Tapping the chip runs the
 * page's ToggleTemperatureZoneCommand with the item as its parameter, and triggers switch the chip
 * and its text to the selected styles while IsActive matches true. Every style and the converter
 * come from FindResource, which reads parentValues, so that field must be set before
 * LoadDataTemplate runs.
 */
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;

namespace ElroVo.Pages.Restaurant
{
    public partial class ProductCatalogFilterPage : Talteto.Shared.Pages.BasePage
    {
        private sealed partial class ec
        {
            /// <summary>
            /// Searched in array order and the first match wins; when null, only application
            /// resources are consulted.
            /// </summary>
            internal object[] parentValues;

            internal object LoadDataTemplate()
            {
                TapGestureRecognizer tapGestureRecognizer;
                DataTrigger dataTrigger;
                StackLayout stackLayout;
                Label label1;
                Label label2;
                DataTrigger dataTrigger1;

                var pancakeView = new PancakeView
                {
                    Style = (Style)FindResource("input_filter"),
                    Margin = new Thickness(0.0, 0.0, 0.0, 16.0)
                };

                tapGestureRecognizer = new TapGestureRecognizer();
                // The chip's own BindingContext is the zone item, so the command is taken from the
                // BindingContext of the enclosing ProductCatalogFilterPage instead.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(
                    "BindingContext.ToggleTemperatureZoneCommand",
                    source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(ProductCatalogFilterPage))));
                // The path "." passes the whole bound item, so the command knows which zone was
                // tapped.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                pancakeView.GestureRecognizers.Add(tapGestureRecognizer);

                dataTrigger = new DataTrigger(typeof(PancakeView))
                {
                    Binding = new Binding("IsActive"),
                    Value = "true",
                    Setters =
                    {
                        new Setter
                        {
                            // The setter replaces the whole Style while the trigger holds, and the
                            // base style returns once IsActive stops matching.
                            Property = VisualElement.StyleProperty,
                            Value = FindResource("input_filter_selected")
                        }
                    }
                };
                pancakeView.Triggers.Add(dataTrigger);

                stackLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    VerticalOptions = LayoutOptions.Center
                };

                label1 = new Label
                {
                    Style = (Style)FindResource("input_filter_icon")
                };
                // The icon text is derived from Key through the converter, while the second label
                // shows Value unchanged.
                label1.SetBinding(Label.TextProperty, new Binding(
                    "Key",
                    converter: (IValueConverter)FindResource("TemperatureZoneIconConverter")));
                stackLayout.Children.Add(label1);

                label2 = new Label
                {
                    Style = (Style)FindResource("input_filter_label")
                };
                label2.SetBinding(Label.TextProperty, new Binding("Value"));

                dataTrigger1 = new DataTrigger(typeof(Label))
                {
                    Binding = new Binding("IsActive"),
                    Value = "true",
                    Setters =
                    {
                        new Setter
                        {
                            Property = VisualElement.StyleProperty,
                            Value = FindResource("input_filter_label_selected")
                        }
                    }
                };
                label2.Triggers.Add(dataTrigger1);
                stackLayout.Children.Add(label2);

                pancakeView.Content = stackLayout;
                return pancakeView;
            }

            private object FindResource(string key)
            {
                if (parentValues != null)
                {
                    foreach (var parent in parentValues)
                    {
                        // For each parent, its own Resources are tried first, then the parent
                        // itself if it is a dictionary.
                        if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
                            return value;
                        if (parent is ResourceDictionary dictionary && dictionary.TryGetValue(key, out var dictionaryValue))
                            return dictionaryValue;
                    }
                }

                // Fallback to application-wide resources; this yields null when there is no
                // current application.
                return Application.Current?.Resources[key];
            }
        }
    }
}
