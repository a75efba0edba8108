/*
 * Builds the claim summary's cell templates in code. One is a zero-height cell with an invisible
 * view. The other shows an upper-cased translated heading above a horizontal Repeater of 80x80
 * cached thumbnails for the claim's images. Thumbnails bind through summaryPage rather than the
 * cell's own context, and heading styles come from page resources first, then application
 * resources.
 */
namespace ElroVo.Pages.Restaurant
{
    using FFImageLoading.Forms;
    using Talteto.Shared.i18n;
    using Talteto.Shared.Pages;
    using ElroVo.Controls;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlFilePath(@"Pages/Restaurant/ClaimSummaryPage.xaml")]
    public partial class ClaimSummaryPage : Talteto.Shared.Pages.BasePage {
        
        /// <summary>
        /// Zero height plus a hidden BoxView makes the row take no visible space.
        /// </summary>
        private DataTemplate CreateHiddenCellTemplate() {
            return new DataTemplate(() => new ViewCell {
                Height = 0d,
                View = new BoxView { IsVisible = false }
            });
        }

        private DataTemplate CreatePicturesCellTemplate() {
            return new DataTemplate(() => {
                var layout = new StackLayout {
                    Margin = new Thickness(8d, 0d, 8d, 8d)
                };

                var heading = new Label {
                    Margin = new Thickness(8d, 0d),
                    Style = FindStyle("headings_field"),
                    LineBreakMode = LineBreakMode.WordWrap,
                    HorizontalOptions = LayoutOptions.Start
                };
                var translation = new TranslateExtension {
                    ConvertToUpperCase = true,
                    Text = "claimsummary.form.pictures.label"
                };
                // Calling the markup extension directly resolves the text once, when each cell is
                // created.
                heading.Text = (string)((IMarkupExtension)translation).ProvideValue(null);
                layout.Children.Add(heading);

                var pictures = new Repeater();
                // Because the source is summaryPage, the path reads the page's BindingContext, not
                // the cell's item, so every pictures cell lists the same claim's images.
                pictures.SetBinding(Repeater.ItemsSourceProperty, new Binding("BindingContext.Claim.Images", source: summaryPage));
                pictures.SetValue(StackLayout.OrientationProperty, StackOrientation.Horizontal);
                // Each repeated image item is built from the template below, which binds to that
                // item's Path.
                pictures.SetValue(Repeater.ItemTemplateProperty, CreatePictureTemplate());
                layout.Children.Add(pictures);

                return new ViewCell { View = layout };
            });
        }

        private static DataTemplate CreatePictureTemplate() {
            return new DataTemplate(() => {
                // The same file shows while loading and after a failed load, and
                // DownsampleToViewSize decodes at the view's size.
                var image = new CachedImage {
                    Margin = new Thickness(8d, 8d, 8d, 0d),
                    LoadingPlaceholder = ImageSource.FromFile("noproductimage.png"),
                    ErrorPlaceholder = ImageSource.FromFile("noproductimage.png"),
                    HeightRequest = 80d,
                    WidthRequest = 80d,
                    Aspect = Aspect.AspectFill,
                    HorizontalOptions = LayoutOptions.Start,
                    DownsampleToViewSize = true
                };
                image.SetBinding(CachedImage.SourceProperty, new Binding("Path"));
                return new ViewCell { View = image };
            });
        }

        /// <summary>
        /// A key missing from both dictionaries is not caught here, since the fallback uses the
        /// indexer, not TryGetValue.
        /// </summary>
        private Style FindStyle(string key) {
            if (Resources != null && Resources.TryGetValue(key, out var style))
                return (Style)style;
            return (Style)Application.Current.Resources[key];
        }
    }
}
