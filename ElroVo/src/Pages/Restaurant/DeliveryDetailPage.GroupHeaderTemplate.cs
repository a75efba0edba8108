/*
 * Builds the header template for a grouped list on the delivery detail page: each header is a
 * 48-unit-high gray row with a centred lookup label whose prefix is the group's item count and
 * whose key is the group's key.
 */
using Talteto.Shared.i18n;
using Talteto.Shared.Pages;
using ElroVo.Controls;
using Xamarin.Forms;

namespace ElroVo.Pages.Restaurant {
    public partial class DeliveryDetailPage : BasePage {
        /// <summary>
        /// The property is set once per page instance, but this factory runs each time the list
        /// creates a header, so the translation and resource lookups repeat for every header.
        /// </summary>
        private DataTemplate GroupHeaderTemplate { get; } = new DataTemplate(() => {
            TaltetoLookupLabel label = new TaltetoLookupLabel {
                ShowWhenEmpty = true,
                HorizontalTextAlignment = TextAlignment.Center,
                Suffix = "deliverydetail.grouping.products.label".Translate().ToLower(),
                MaxLines = 2,
                SectionKey = "MaterialDetailGroup",
                SubType = "",
                Style = (Style)Application.Current.Resources["list_group_heading"],
                VerticalTextAlignment = TextAlignment.Center
            };
            // These bindings resolve against the group object, which must expose Items and Key; a
            // group of 3 items gets the prefix 3.
            label.SetBinding(TaltetoLookupLabel.PrefixProperty, new Binding("Items.Count"));
            label.SetBinding(TaltetoLookupLabel.KeyProperty, new Binding("Key"));

            StackLayout layout = new StackLayout {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal,
                Spacing = 4,
                Children = {
                    label
                }
            };

            // The Grid fills the cell, so its background colour covers the whole row while the
            // stack stays centred inside it.
            ViewCell cell = new ViewCell {
                Height = 48,
                View = new Grid {
                    BackgroundColor = (Color)Application.Current.Resources["cool_gray_20"],
                    Children = {
                        layout
                    }
                }
            };

            return cell;
        });
    }
}
