/*
 * Builds the row template for a list on this page in code. Each row is a rounded container holding
 * a four-column grid: an icon glyph, a bound HeaderDate, bound Items text and a trailing glyph.
 * Styles and the icon font come through FindResource, which checks the page's resources before the
 * application's. Tapping a row runs the page's OrderCommand with that row's data item as
 * parameter.
 */
using Talteto.Shared.Pages;
using Xamarin.Forms;

namespace ElroVo.Pages.Restaurant
{
    public partial class TemplatesLineDetailPage : BasePage
    {
        /// <summary>
        /// A key absent from the page falls through to Application.Current.Resources, so the casts
        /// at each call site rely on one of the two dictionaries holding the key with the expected
        /// type.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }

        private DataTemplate CreateLineTemplate()
        {
            // The factory runs once for each row it creates, so every row gets its own container,
            // gesture and labels, and nothing is shared between rows.
            return new DataTemplate(() =>
            {
                var container = new Xamarin.Forms.PancakeView.PancakeView
                {
                    HeightRequest = 50,
                    Style = (Style)FindResource("list_container")
                };

                var tap = new TapGestureRecognizer();
                // The source is the page, not the row, because a row's BindingContext is its data
                // item; this path reaches the page's BindingContext to find the command.
                tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.OrderCommand", source: this));
                // "." binds the whole row item, so the command receives the tapped item itself.
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                container.GestureRecognizers.Add(tap);

                // The fixed 20-unit end columns hold the glyphs. The star column gives the date
                // all leftover width, while the Auto column sizes to the Items text.
                var grid = new Grid
                {
                    ColumnSpacing = 24,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(20) },
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = new GridLength(20) }
                    }
                };

                var iconLabel = new Label
                {
                    Text = "\uE915",
                    FontFamily = (string)FindResource("font_icon"),
                    FontSize = 20,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.End
                };
                Grid.SetColumn(iconLabel, 0);
                grid.Children.Add(iconLabel);

                var dateLabel = new Label();
                Grid.SetColumn(dateLabel, 1);
                dateLabel.SetBinding(Label.TextProperty, new Binding("HeaderDate"));
                dateLabel.Style = (Style)FindResource("headings_h2");
                dateLabel.VerticalTextAlignment = TextAlignment.Center;
                // Setting FontSize locally overrides any font size the style supplies.
                dateLabel.FontSize = 14;
                grid.Children.Add(dateLabel);

                var itemsLabel = new Label();
                Grid.SetColumn(itemsLabel, 2);
                itemsLabel.SetBinding(Label.TextProperty, new Binding("Items"));
                itemsLabel.Style = (Style)FindResource("list_subheading");
                itemsLabel.VerticalTextAlignment = TextAlignment.Center;
                itemsLabel.FontSize = 14;
                grid.Children.Add(itemsLabel);

                var arrowLabel = new Label
                {
                    Text = "\uE93C",
                    FontFamily = (string)FindResource("font_icon"),
                    FontSize = 18,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.End
                };
                Grid.SetColumn(arrowLabel, 3);
                grid.Children.Add(arrowLabel);

                container.Content = grid;
                return container;
            });
        }
    }
}
