/*
 * Builds the template for the group header rows of the delivery check list. Each header is a
 * fixed-height cell with a gray grid and a vertically centred stack of two labels. Both labels
 * take the group's Key through one converter. The second label is shown or hidden by a flag on the
 * page's binding context. Colours, styles and the converter are looked up by key, first in the
 * page's resources and then in the app's.
 */
using Talteto.Shared.Helpers;
using Talteto.Shared.Pages;
using ElroVo.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Talteto.Shared.i18n;

namespace ElroVo.Pages.Restaurant.DeliveryCheck
{
    public partial class DeliveryCheckPage : BasePage
    {
        /// <summary>
        /// The page's own dictionary is checked first, so a page entry overrides an app-wide entry
        /// with the same key.
        /// </summary>
        private object GetResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;

            // This fallback indexes without a TryGetValue check, so a key missing from both
            // dictionaries is not handled here.
            return App.Current.Resources[key];
        }

        public DataTemplate LoadDataTemplate()
        {
            // The factory runs once for each header cell created, so every group gets its own
            // controls and bindings.
            var template = new DataTemplate(() =>
            {
                var frame = new Xamarin.Forms.ViewCell
                {
                    Height = 70
                };

                var stack = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Center
                };

                var frameGrid = new Grid()
                {

                    Padding = new Thickness(0, 8, 0, 4),
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = (Xamarin.Forms.Color)GetResource("cool_gray_30")
                };

                var states = new TaltetoLookupLabel()
                {
                    SectionKey = "TEMPERATUREGROUP",
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    Style = (Style)GetResource("headings_h2")
                };

                // Converter parameter "1" selects the part of the Key that becomes the lookup
                // label's key in the TEMPERATUREGROUP section.
                states.SetBinding(TaltetoLookupLabel.KeyProperty, new Binding("Key", converter: (IValueConverter)GetResource("TemperatureZoneGroupKeyToString"), converterParameter: "1"));

                stack.Children.Add(states);

                var spinLabel = new Label()
                {
                    HorizontalOptions = LayoutOptions.Center
                };

                // The same converter with parameter "0" gives this label its plain text from the
                // same Key.
                spinLabel.SetBinding(Label.TextProperty, new Binding("Key", converter: (IValueConverter)GetResource("TemperatureZoneGroupKeyToString"), converterParameter: "0"));

                // The source is deliveryCheckPage's binding context, not the group, so one flag
                // shows or hides this line in every header together.
                spinLabel.SetBinding(
                    VisualElement.IsVisibleProperty,
                    new Binding("BindingContext.WithPalletBarcodes", source: deliveryCheckPage));

                stack.Children.Add(spinLabel);

                frameGrid.Children.Add(stack);

                // The grid is the cell's only view, and the cell's Height of 70 sets the row
                // height.
                frame.View = frameGrid;
                return frame;
            });

            return template;
        }
    }
}
