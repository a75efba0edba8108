/*
 * Builds the row template for an order template's lines, and resolves the colours and styles it
 * uses by key. Each row is a white rounded card with a thin coloured strip on its left. The card's
 * right side stacks a header and a footer. The header holds a bound key and description. The
 * footer holds a divider and a fixed translated "no order" label. Every lookup goes through
 * FindResource, which checks the page's resources before the application's.
 */
using Talteto.Shared.i18n;
using Talteto.Shared.Pages;
using ElroVo.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    /// <summary>
    /// Defines the <see cref="TemplatesDetailPage" />
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TemplatesDetailPage : BasePage
    {
        #region Methods

        /// <summary>
        /// Creates the item template for a single order template line.
        /// </summary>
        /// <returns>The <see cref="DataTemplate"/>.</returns>
        private DataTemplate CreateOrderTemplateLineTemplate()
        {
            // The factory lambda runs each time the list needs a new row view, so every row gets
            // its own set of views and repeats the resource lookups.
            return new DataTemplate(() =>
            {
                var colorStrip = new BoxView
                {
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.Fill,
                    BackgroundColor = (Color)FindResource("cheese")
                };

                var keyLabel = new Label
                {
                    Style = (Style)FindResource("list_subheading")
                };
                // Bindings resolve against the row's item, so the item must expose
                // OrderTemplateLine.Su; with the format, a key of 42 displays as "#42".
                keyLabel.SetBinding(Label.TextProperty, "OrderTemplateLine.Su.ConsolidatedSuKey", stringFormat: "#{0}");

                var descriptionLabel = new Label
                {
                    LineBreakMode = LineBreakMode.TailTruncation,
                    Style = (Style)FindResource("list_heading"),
                    TextColor = (Color)FindResource("cool_gray"),
                    VerticalOptions = LayoutOptions.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                descriptionLabel.SetBinding(Label.TextProperty, "OrderTemplateLine.Su.LongDescr");

                var headerLayout = new StackLayout
                {
                    Children = { keyLabel, descriptionLabel }
                };
                // The header sits in the star-sized row 0, so it takes whatever height the
                // auto-sized footer row leaves.
                Grid.SetRow(headerLayout, 0);

                var divider = new BoxView
                {
                    HeightRequest = 1d,
                    BackgroundColor = (Color)FindResource("cool_gray_50"),
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };

                // The translation is read once through ProvideValue while the row is built, so the
                // label holds a plain string rather than a binding.
                var noOrderLabel = new Label
                {
                    Text = (string)((IMarkupExtension)new TranslateExtension { Text = "templatedetail.description.noorder.label" }).ProvideValue(null),
                    TextColor = (Color)FindResource("navy"),
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    Style = (Style)FindResource("body_small")
                };

                var footerLayout = new StackLayout
                {
                    Spacing = 8d,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Children = { divider, noOrderLabel }
                };
                // The footer goes in row 1, sized to its content, and its children are spaced 8
                // units apart.
                Grid.SetRow(footerLayout, 1);

                var contentGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.Center,
                    Padding = new Thickness(16d),
                    RowSpacing = 8d,
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Star },
                        new RowDefinition { Height = GridLength.Auto }
                    }
                };
                contentGrid.Children.Add(headerLayout);
                contentGrid.Children.Add(footerLayout);
                // The content goes in column 1, while the colour strip keeps the default column 0,
                // which is 6 units wide.
                Grid.SetColumn(contentGrid, 1);

                var cardGrid = new Grid
                {
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(6d) },
                        new ColumnDefinition { Width = GridLength.Star }
                    }
                };
                cardGrid.Children.Add(colorStrip);
                cardGrid.Children.Add(contentGrid);

                // PancakeView is used here to clip the whole card, strip included, to 8-unit
                // rounded corners.
                var card = new PancakeView
                {
                    BackgroundColor = (Color)FindResource("white"),
                    CornerRadius = new CornerRadius(8d),
                    Content = cardGrid
                };

                // The outer padding of 16 horizontal and 8 vertical separates the cards from each
                // other and from the list edges.
                return new StackLayout
                {
                    Padding = new Thickness(16d, 8d),
                    Children = { card }
                };
            });
        }

        /// <summary>
        /// Looks up a resource in the page resources and then in the application resources.
        /// </summary>
        /// <param name="key">The resource key.</param>
        /// <returns>The resource value.</returns>
        private object FindResource(string key)
        {
            // The page dictionary may be null, so it is checked before TryGetValue; a key found
            // here shadows the application entry of the same name.
            if (Resources != null && Resources.TryGetValue(key, out object value))
            {
                return value;
            }

            // Keys not found on the page are read straight from the application dictionary, with
            // no further fallback.
            return Application.Current.Resources[key];
        }

        #endregion
    }
}
