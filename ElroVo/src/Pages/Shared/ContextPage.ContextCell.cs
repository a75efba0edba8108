/*
 * Builds in code the list cell for one context item. The cell is a shadowed card. Its background
 * color and logo come from the item's CustKey through converters. It has two tail-truncated lines
 * for the upper-cased city and the street. A round badge is visible only when a converter applied
 * to the whole ContextData object returns true. Every binding path starts at ContextData, so the
 * cell's binding context must expose that property. Converters, styles and colors come from
 * GetResource, which looks in the page's dictionary first and then the application's.
 */
using FFImageLoading.Forms;
using Talteto.Shared.Pages;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Shared
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContextPage : BasePage
    {        
        private ViewCell CreateContextCell()
        {
            // InputTransparent stops the card from taking touch input itself.
            var card = new PancakeView
            {
                InputTransparent = true,
                Margin = new Thickness(40, 0, 40, 20),
                HasShadow = true,
                HeightRequest = 96
            };
            card.SetBinding(VisualElement.BackgroundColorProperty,
                new Binding("ContextData.CustKey", converter: GetResource<IValueConverter>("CustKeyToColorConverter")));

            var grid = new Grid
            {
                ColumnDefinitions = (ColumnDefinitionCollection)new ColumnDefinitionCollectionTypeConverter().ConvertFromInvariantString("Auto, *, Auto")
            };

            var logo = new CachedImage
            {
                Margin = new Thickness(24, 24, 8, 24),
                ErrorPlaceholder = ImageSource.FromFile("menu_logo.png"),
                LoadingPlaceholder = ImageSource.FromFile("menu_logo.png"),
                WidthRequest = 40,
                HeightRequest = 40,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(logo, 0);
            logo.SetBinding(CachedImage.SourceProperty,
                new Binding("ContextData.CustKey", converter: GetResource<IValueConverter>("CustKeyToImageConverter")));
            grid.Children.Add(logo);

            // In the star-sized middle column, long city or street text truncates at its end. The
            // badge column keeps its width.
            var texts = new StackLayout
            {
                Margin = new Thickness(0, 0, 8, 0),
                Spacing = 0,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(texts, 1);

            var cityLabel = new Label
            {
                Style = GetResource<Style>("headings_h3_light"),
                LineBreakMode = LineBreakMode.TailTruncation
            };
            cityLabel.SetBinding(Label.TextProperty,
                new Binding("ContextData.ClocKeyCity", converter: GetResource<IValueConverter>("TextToUpperCaseConverter")));
            texts.Children.Add(cityLabel);

            var streetLabel = new Label
            {
                Style = GetResource<Style>("body_light"),
                LineBreakMode = LineBreakMode.TailTruncation
            };
            streetLabel.SetBinding(Label.TextProperty, new Binding("ContextData.Street"));
            texts.Children.Add(streetLabel);

            grid.Children.Add(texts);

            var currentBadge = new PancakeView
            {
                VerticalOptions = LayoutOptions.Center,
                InputTransparent = true,
                Margin = new Thickness(0, 0, 16, 0),
                CornerRadius = new CornerRadius(20),
                BorderColor = GetResource<Color>("white"),
                BorderThickness = 1f,
                HasShadow = false,
                HeightRequest = 40,
                WidthRequest = 40
            };
            // The path is the whole ContextData object, so the converter receives the item itself.
            // Visibility is re-evaluated only when ContextData is replaced, not when one of its
            // properties changes.
            currentBadge.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("ContextData", converter: GetResource<IValueConverter>("ContextToIsCurrentConverter")));
            Grid.SetColumn(currentBadge, 2);

            var currentIcon = new Label
            {
                FontSize = 14,
                TextColor = GetResource<Color>("white"),
                Style = GetResource<Style>("label_icon"),
                Text = "\uE90D",
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            currentBadge.Content = currentIcon;
            grid.Children.Add(currentBadge);

            card.Content = grid;

            // Each call builds a new, unshared view tree.
            return new ViewCell { View = card };
        }

        /// <summary>
        /// A key missing from both dictionaries makes the application indexer throw. A stored value
        /// of another type makes the cast throw.
        /// </summary>
        private T GetResource<T>(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (T)value;
            return (T)Application.Current.Resources[key];
        }
    }
}
