/*
 * Builds the item template for the pickup-date choices on the returns detail page. Each item
 * becomes a rounded pill holding a label bound to the item's PickupDate. When the item's
 * IsSelected matches the trigger value, the pill and the label switch to their selected styles. A
 * tap runs the page view model's PickPickupDateCommand with the item itself as the parameter.
 * Styles and the converter are looked up on the page first, then on the application.
 */
using Talteto.Shared.Pages;
using Talteto.Shared.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    [XamlFilePath("Pages/Restaurant/ReturnsDetailPage.xaml")]
    public partial class ReturnsDetailPage : BasePage
    {
        private DataTemplate CreatePickupDateTemplate()
        {
            // The factory runs once per item view, so every item gets its own pill, triggers and
            // tap recognizer.
            return new DataTemplate(() =>
            {
                var pill = new Xamarin.Forms.PancakeView.PancakeView
                {
                    Style = (Style)GetResource("input_pill"),
                    Margin = new Thickness(0, 0, 0, 8),
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Start
                };

                var pillTrigger = new DataTrigger(typeof(Xamarin.Forms.PancakeView.PancakeView))
                {
                    Binding = new Binding("IsSelected"),
                    Value = "true"
                };
                pillTrigger.Setters.Add(new Setter
                {
                    Property = VisualElement.StyleProperty,
                    Value = GetResource("input_pill_selected")
                });
                pill.Triggers.Add(pillTrigger);

                var tap = new TapGestureRecognizer();
                // Binding to the page keeps the command on the page's view model, because the
                // pill's own binding context is the date item.
                tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.PickPickupDateCommand", source: this));
                // The "." path passes the whole bound item, so the command knows which date was
                // tapped.
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                pill.GestureRecognizers.Add(tap);

                var label = new Label
                {
                    Style = (Style)GetResource("input_pill_label"),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    LineBreakMode = LineBreakMode.NoWrap,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                // The "D" parameter is handed to the looked-up converter to format the date text.
                label.SetBinding(Label.TextProperty, new Binding("PickupDate",
                    converter: (IValueConverter)GetResource("DateFormatConverter"),
                    converterParameter: "D"));

                var labelTrigger = new DataTrigger(typeof(Label))
                {
                    Binding = new Binding("IsSelected"),
                    Value = "true"
                };
                labelTrigger.Setters.Add(new Setter
                {
                    Property = VisualElement.StyleProperty,
                    Value = GetResource("input_pill_label_selected")
                });
                label.Triggers.Add(labelTrigger);

                pill.Content = label;
                return pill;
            });
        }

        /// <summary>
        /// Page resources win over application resources with the same key. If the page has no
        /// match and there is no current application, the result is null.
        /// </summary>
        private object GetResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current?.Resources[key];
        }
    }
}
