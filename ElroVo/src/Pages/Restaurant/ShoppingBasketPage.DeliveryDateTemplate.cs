/*
 * Builds the visual for one delivery date in the shopping basket: a rounded card showing the month
 * and day, or a single error glyph, with styles that change when the bound item is selected or
 * flagged as an error. Tapping the card runs the page's SwitchDateCommand with the date item as
 * its parameter. Styles, fonts and converters come from FindResource, which looks through
 * parentValues before the application resources. The page is located by name through FindByName
 * over the same parentValues.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using PancakeView = Xamarin.Forms.PancakeView.PancakeView;

namespace ElroVo.Pages.Restaurant {
    public partial class ShoppingBasketPage : global::Talteto.Shared.Pages.BasePage {

        private sealed partial class DeliveryDateTemplate {
            /// <summary>
            /// Ancestors scanned first to last by both lookups, so the earliest match wins; must be
            /// assigned before LoadDataTemplate, since iterating a null array throws.
            /// </summary>
            internal object[] parentValues;

            /// <summary>
            /// Builds a fresh, unshared view tree on every call; all bindings use relative paths,
            /// so the result takes its values from whatever date item becomes its BindingContext.
            /// </summary>
            internal object LoadDataTemplate() {
                var dateView = new PancakeView();
                // Gives each card its own name scope, separate from those of its siblings and the
                // page.
                NameScope.SetNameScope(dateView, new NameScope());
                dateView.Margin = new Thickness(10, 0);
                dateView.Style = (Style)FindResource("state_calendar");

                var tapGestureRecognizer = new TapGestureRecognizer();
                // The card's own BindingContext is the date item, so the command is read from the
                // page's BindingContext instead; the page is resolved once, when the card is
                // built.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.SwitchDateCommand", source: FindByName("shoppingBasketPage")));
                // The path "." passes the bound date item itself to the command.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                dateView.GestureRecognizers.Add(tapGestureRecognizer);

                var selectedTrigger = new DataTrigger(typeof(PancakeView)) {
                    Binding = new Binding("IsSelected"),
                    Value = "true"
                };
                selectedTrigger.Setters.Add(new Setter {
                    Property = VisualElement.StyleProperty,
                    Value = FindResource("state_calendar_selected")
                });
                dateView.Triggers.Add(selectedTrigger);

                // Added after the selected trigger; both triggers replace the card's Style.
                var errorTrigger = new DataTrigger(typeof(PancakeView)) {
                    Binding = new Binding("IsErrorGrouping"),
                    Value = "true"
                };
                errorTrigger.Setters.Add(new Setter {
                    Property = VisualElement.StyleProperty,
                    Value = FindResource("state_calendar_error")
                });
                dateView.Triggers.Add(errorTrigger);

                var grid = new Grid();

                var errorLabel = new Label();
                // The error label and the date stack share one grid cell, and their visibility is
                // driven by the same flag, one directly and one negated, so only one of them
                // shows.
                errorLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsErrorGrouping"));
                errorLabel.VerticalOptions = LayoutOptions.Center;
                errorLabel.Style = (Style)FindResource("state_calendar_error_label");
                errorLabel.HorizontalTextAlignment = TextAlignment.Center;
                errorLabel.Text = "\uE93E";
                grid.Children.Add(errorLabel);

                var dateStack = new StackLayout();
                dateStack.SetBinding(VisualElement.IsVisibleProperty,
                    new Binding("IsErrorGrouping", converter: (IValueConverter)FindResource("NegateBooleanConverter")));
                dateStack.VerticalOptions = LayoutOptions.Center;

                var monthLabel = new Label();
                monthLabel.FontFamily = (string)FindResource("font_bold");
                monthLabel.Style = (Style)FindResource("state_calendar_month");
                monthLabel.SetBinding(Label.TextProperty,
                    new Binding("DeliveryDate", converter: (IValueConverter)FindResource("TextToUpperCaseConverter"), converterParameter: "MMM"));
                var monthSelectedTrigger = new DataTrigger(typeof(Label)) {
                    Binding = new Binding("IsSelected"),
                    Value = "true"
                };
                monthSelectedTrigger.Setters.Add(new Setter {
                    Property = VisualElement.StyleProperty,
                    Value = FindResource("state_calendar_selected_month")
                });
                monthLabel.Triggers.Add(monthSelectedTrigger);
                dateStack.Children.Add(monthLabel);

                var dayLabel = new Label();
                dayLabel.FontFamily = (string)FindResource("font_bold");
                dayLabel.Style = (Style)FindResource("state_calendar_day");
                dayLabel.SetBinding(Label.TextProperty,
                    new Binding("DeliveryDate", converter: (IValueConverter)FindResource("DateFormatConverter"), converterParameter: "dd"));
                var daySelectedTrigger = new DataTrigger(typeof(Label)) {
                    Binding = new Binding("IsSelected"),
                    Value = "true"
                };
                daySelectedTrigger.Setters.Add(new Setter {
                    Property = VisualElement.StyleProperty,
                    Value = FindResource("state_calendar_selected_day")
                });
                dayLabel.Triggers.Add(daySelectedTrigger);
                dateStack.Children.Add(dayLabel);

                grid.Children.Add(dateStack);
                dateView.Content = grid;
                return dateView;
            }

            /// <summary>
            /// Returns the value from the first ancestor whose own Resources contains the key;
            /// otherwise it falls back to the application dictionary, whose indexer throws
            /// KeyNotFoundException for an unknown key.
            /// </summary>
            private object FindResource(string key) {
                foreach (var parent in parentValues) {
                    // Skips elements without a resource dictionary and objects that are not
                    // VisualElements.
                    if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value)) {
                        return value;
                    }
                }
                return Application.Current.Resources[key];
            }

            /// <summary>
            /// Searches each ancestor's attached name scope in order; returns null when no scope
            /// knows the name.
            /// </summary>
            private object FindByName(string name) {
                foreach (var parent in parentValues) {
                    if (parent is BindableObject bindable && NameScope.GetNameScope(bindable) is INameScope scope) {
                        var found = scope.FindByName(name);
                        if (found != null) {
                            return found;
                        }
                    }
                }
                return null;
            }
        }
    }
}
