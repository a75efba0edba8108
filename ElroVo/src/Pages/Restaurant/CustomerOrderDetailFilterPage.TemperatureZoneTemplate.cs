/*
 * Builds one temperature-zone filter card at runtime: a PancakeView holding an icon label and a
 * value label, bound to the item's Key, Value and IsActive. Names and resources are resolved by
 * walking parentValues in order, with resources falling back to the application dictionary. Either
 * lookup throws KeyNotFoundException when nothing matches, so parentValues must be set before
 * LoadDataTemplate runs.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.PancakeView;

namespace ElroVo.Pages.Restaurant
{
    public partial class CustomerOrderDetailFilterPage
    {
        private sealed partial class cl
        {
            /// <summary>
            /// Searched front to back by both lookups; the first match wins, so earlier entries
            /// shadow later ones with the same name or key.
            /// </summary>
            internal object[] parentValues;
            internal CustomerOrderDetailFilterPage root;

            internal object LoadDataTemplate()
            {
                // The named element is the binding source for the command, so the command comes
                // from the page's binding context rather than from the item.
                var filterPage = FindByName("filterPage");

                var card = new PancakeView
                {
                    Margin = new Thickness(0, 0, 0, 12),
                    Style = (Style)FindResource("input_filter")
                };

                var tapGesture = new TapGestureRecognizer();
                tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ToggleTemperatureZoneCommand", source: filterPage));
                // The "." path passes the bound item itself as the command parameter.
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                card.GestureRecognizers.Add(tapGesture);

                // While the item's IsActive matches, the card switches to the selected style; the
                // value label gets its own trigger so both change together.
                var cardTrigger = new DataTrigger(typeof(PancakeView))
                {
                    Binding = new Binding("IsActive"),
                    Value = "true"
                };
                cardTrigger.Setters.Add(new Setter
                {
                    Property = VisualElement.StyleProperty,
                    Value = FindResource("input_filter_selected")
                });
                card.Triggers.Add(cardTrigger);

                var content = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    VerticalOptions = LayoutOptions.Center
                };

                var iconLabel = new Label();
                // The converter turns the item's Key into the icon text.
                iconLabel.SetBinding(Label.TextProperty, new Binding("Key", converter: (IValueConverter)FindResource("TemperatureZoneIconConverter")));
                iconLabel.Style = (Style)FindResource("input_filter_icon");
                content.Children.Add(iconLabel);

                var valueLabel = new Label();
                valueLabel.SetBinding(Label.TextProperty, new Binding("Value"));
                valueLabel.Style = (Style)FindResource("input_filter_label");

                var labelTrigger = new DataTrigger(typeof(Label))
                {
                    Binding = new Binding("IsActive"),
                    Value = "true"
                };
                labelTrigger.Setters.Add(new Setter
                {
                    Property = VisualElement.StyleProperty,
                    Value = FindResource("input_filter_label_selected")
                });
                valueLabel.Triggers.Add(labelTrigger);
                content.Children.Add(valueLabel);

                card.Content = content;
                return card;
            }

            private object FindByName(string name)
            {
                foreach (var parent in parentValues)
                {
                    // Parents that are not BindableObject, or that have no name scope, are
                    // skipped.
                    if (parent is BindableObject bindable)
                    {
                        var element = NameScope.GetNameScope(bindable)?.FindByName(name);
                        if (element != null)
                            return element;
                    }
                }

                throw new KeyNotFoundException($"Can not find the object referenced by `{name}`");
            }

            private object FindResource(string key)
            {
                foreach (var parent in parentValues)
                {
                    // Element dictionaries are checked before the application's, so a local key
                    // overrides an app-level key with the same name.
                    if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
                        return value;
                }

                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                    return appValue;

                throw new KeyNotFoundException($"StaticResource not found for key {key}");
            }
        }
    }
}
