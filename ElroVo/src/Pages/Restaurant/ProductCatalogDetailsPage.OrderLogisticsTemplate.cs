/*
 * Builds, in code, the view for one order row: a rounded container with a four-column grid holding
 * an icon, a date, an item count and a chevron, where a tap runs a command taken from the named
 * page. Styles and fonts come from FindResource, and the tap command's source comes from
 * FindReference. Both walk parentValues in order, so that array must be filled with the template's
 * parents before LoadDataTemplate is called. Each call returns a new, separate view tree.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace ElroVo.Pages.Restaurant
{
    public partial class ProductCatalogDetailsPage : global::Talteto.Shared.Pages.BasePage
    {
        private sealed partial class OrderRowTemplate
        {
            /// <summary>
            /// Parent objects searched in array order for resources and named elements; if the
            /// array is null, both lookups throw.
            /// </summary>
            internal object[] parentValues;

            internal object LoadDataTemplate()
            {
                var container = new Xamarin.Forms.PancakeView.PancakeView();
                // Each row root gets its own fresh name scope.
                NameScope.SetNameScope(container, new NameScope());
                container.HeightRequest = 50d;
                container.Style = (Style)FindResource("list_container");

                var tapGesture = new TapGestureRecognizer();
                // The command lives on the page's binding context, not on the row's item, so this
                // binding's source is the element named productDetailPage rather than the row's
                // own context.
                tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.OrderCommand", source: FindReference("productDetailPage")));
                // The path "." passes the row's whole bound item to the command.
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                container.GestureRecognizers.Add(tapGesture);

                var grid = new Grid();
                grid.ColumnSpacing = 24d;
                // Two fixed 20-unit icon columns frame the row; the star column takes the width
                // left after the Auto column sizes to the item text.
                grid.ColumnDefinitions = new ColumnDefinitionCollection
                {
                    new ColumnDefinition { Width = new GridLength(20) },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = new GridLength(20) }
                };

                var dateIconLabel = new Label();
                Grid.SetColumn(dateIconLabel, 0);
                dateIconLabel.Text = "\uE915";
                dateIconLabel.FontFamily = (string)FindResource("font_icon");
                dateIconLabel.FontSize = 20d;
                dateIconLabel.VerticalTextAlignment = TextAlignment.Center;
                dateIconLabel.HorizontalTextAlignment = TextAlignment.End;
                grid.Children.Add(dateIconLabel);

                var headerDateLabel = new Label();
                Grid.SetColumn(headerDateLabel, 1);
                headerDateLabel.SetBinding(Label.TextProperty, new Binding("HeaderDate"));
                headerDateLabel.Style = (Style)FindResource("headings_h2");
                headerDateLabel.VerticalTextAlignment = TextAlignment.Center;
                headerDateLabel.FontSize = 14d;
                grid.Children.Add(headerDateLabel);

                var itemsLabel = new Label();
                Grid.SetColumn(itemsLabel, 2);
                itemsLabel.SetBinding(Label.TextProperty, new Binding("Items"));
                itemsLabel.Style = (Style)FindResource("list_subheading");
                itemsLabel.VerticalTextAlignment = TextAlignment.Center;
                itemsLabel.FontSize = 14d;
                grid.Children.Add(itemsLabel);

                var chevronLabel = new Label();
                Grid.SetColumn(chevronLabel, 3);
                chevronLabel.Text = "\uE93C";
                chevronLabel.FontFamily = (string)FindResource("font_icon");
                chevronLabel.FontSize = 18d;
                chevronLabel.VerticalTextAlignment = TextAlignment.Center;
                chevronLabel.HorizontalTextAlignment = TextAlignment.End;
                grid.Children.Add(chevronLabel);

                container.Content = grid;
                return container;
            }

            private object FindResource(string key)
            {
                // The first element whose own resources hold the key wins, so a parent entry takes
                // precedence over the application-wide one.
                foreach (var parent in parentValues)
                {
                    if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
                        return value;
                }

                if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                    return appValue;

                // A missing key yields null, so the casts above give a null Style or font family
                // rather than throwing.
                return null;
            }

            private object FindReference(string name)
            {
                // Parents without a name scope are skipped, and the first scope containing the
                // name wins.
                foreach (var parent in parentValues)
                {
                    if (parent is BindableObject bindable)
                    {
                        var found = NameScope.GetNameScope(bindable)?.FindByName(name);
                        if (found != null)
                            return found;
                    }
                }

                // With no match, the command binding gets a null source.
                return null;
            }
        }
    }
}
