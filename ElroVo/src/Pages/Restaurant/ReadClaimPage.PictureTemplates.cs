/*
 * Builds code-defined cell templates for the claim page: a zero-height hidden cell, and a pictures
 * cell with an upper-cased translated heading above a horizontal row of cached thumbnails. The row
 * binds through the page's view model, each thumbnail binds to one image item, and the two helpers
 * at the end look up styles and texts.
 */
#pragma warning disable RCS1036 // Remove unnecessary blank line.
using FFImageLoading.Forms;
using Talteto.Shared.i18n;
using Talteto.Shared.Pages;
using ElroVo.Controls;
using ElroVo.Helpers;
using Microsoft.AppCenter.Analytics;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    public partial class ReadClaimPage : BasePage
    {
        /// <summary>
        /// Yields a cell of zero height whose only view is invisible, so its row takes no space.
        /// </summary>
        private DataTemplate CreateHiddenCellTemplate()
        {
            return new DataTemplate(() => new ViewCell
            {
                Height = 0d,
                View = new BoxView { IsVisible = false }
            });
        }

        private DataTemplate CreatePicturesCellTemplate()
        {
            return new DataTemplate(() =>
            {
                var picturesLabel = new Label
                {
                    Margin = new Thickness(8d, 0d),
                    Style = FindStyle("headings_field"),
                    LineBreakMode = LineBreakMode.WordWrap,
                    HorizontalOptions = LayoutOptions.Start,
                    Text = Translate("readclaim.overview.pictures.label")
                };

                var pictures = new Repeater
                {
                    Orientation = StackOrientation.Horizontal
                };
                // The source is the page itself, so the path runs through the page's
                // BindingContext rather than the cell's: page context, then Claim, then Images.
                pictures.SetBinding(Repeater.ItemsSourceProperty, new Binding("BindingContext.Claim.Images", source: this));
                pictures.SetValue(Repeater.ItemTemplateProperty, new DataTemplate(CreatePictureCell));

                var layout = new StackLayout
                {
                    Margin = new Thickness(8d, 0d, 8d, 8d)
                };
                layout.Children.Add(picturesLabel);
                layout.Children.Add(pictures);

                return new ViewCell { View = layout };
            });
        }

        /// <summary>
        /// Each thumbnail's binding context is one item of Claim.Images, whose Path gives the
        /// source; the same file is shown while loading and on error.
        /// </summary>
        private static object CreatePictureCell()
        {
            var image = new CachedImage
            {
                Margin = new Thickness(8d, 8d, 8d, 0d),
                LoadingPlaceholder = ImageSource.FromFile("noproductimage.png"),
                ErrorPlaceholder = ImageSource.FromFile("noproductimage.png"),
                HeightRequest = 80d,
                WidthRequest = 80d,
                Aspect = Aspect.AspectFill,
                HorizontalOptions = LayoutOptions.Start,
                DownsampleToViewSize = true
            };
            image.SetBinding(CachedImage.SourceProperty, "Path");

            return new ViewCell { View = image };
        }

        /// <summary>
        /// Page resources are checked before application resources; a key missing from both, or a
        /// value that is not a Style, gives null.
        /// </summary>
        private Style FindStyle(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value as Style;
            }

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value as Style;
            }

            return null;
        }

        private static string Translate(string key)
        {
            // Upper-casing is on, so texts come back in capitals; any non-string result becomes
            // null.
            var extension = new TranslateExtension
            {
                ConvertToUpperCase = true,
                Text = key
            };

            return ((IMarkupExtension)extension).ProvideValue(null) as string;
        }
    }
}
#pragma warning restore RCS1036 // Remove unnecessary blank line.
