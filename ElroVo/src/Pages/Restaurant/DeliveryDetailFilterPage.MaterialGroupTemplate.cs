/*
 * Builds the item template for material group filter chips on this page: each item becomes a
 * styled panel holding its name, a tap passes the item to the page's toggle command, and triggers
 * switch the panel and label to selected styles while the item's IsSelected is true. Styles are
 * looked up on the page first, then in application resources.
 */
using System.Reactive;
using Talteto.Backend;
using Talteto.Models.Enums;
using Talteto.Shared.Controls;
using Talteto.Shared.Pages;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    public partial class DeliveryDetailFilterPage : BasePage
    {
        private DataTemplate CreateMaterialGroupTemplate()
        {
            return new DataTemplate(() =>
            {
                var filter = new PancakeView
                {
                    Style = GetStyle("input_filter"),
                    Margin = new Thickness(0, 0, 8, 8),
                    HorizontalOptions = LayoutOptions.Start
                };

                var tap = new TapGestureRecognizer();
                // Uses the page as the binding source, because the template's own binding context
                // is the item; the path then reaches the page view model's command.
                tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ToggleMaterialGroupCommand", source: this));
                // The "." path passes the whole bound item as the command parameter.
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                filter.GestureRecognizers.Add(tap);

                var filterTrigger = new DataTrigger(typeof(PancakeView))
                {
                    Binding = new Binding("IsSelected"),
                    Value = true
                };
                // Replaces the whole Style while IsSelected is true and restores the base style
                // when it turns false.
                filterTrigger.Setters.Add(new Setter { Property = VisualElement.StyleProperty, Value = GetStyle("input_filter_selected") });
                filter.Triggers.Add(filterTrigger);

                var label = new Label
                {
                    Style = GetStyle("input_filter_label"),
                    VerticalTextAlignment = TextAlignment.Center,
                    LineBreakMode = LineBreakMode.WordWrap,
                    VerticalOptions = LayoutOptions.Center
                };
                label.SetBinding(Label.TextProperty, "Name");

                var labelTrigger = new DataTrigger(typeof(Label))
                {
                    Binding = new Binding("IsSelected"),
                    Value = true
                };
                labelTrigger.Setters.Add(new Setter { Property = VisualElement.StyleProperty, Value = GetStyle("input_filter_label_selected") });
                label.Triggers.Add(labelTrigger);

                filter.Content = label;

                var layout = new StackLayout();
                layout.Children.Add(filter);
                return layout;
            });
        }

        private Style GetStyle(string key)
        {
            // Keys defined on the page override application-wide ones; the cast fails if the found
            // value is not a Style.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return (Style)value;
            }

            return (Style)Application.Current.Resources[key];
        }
    }
}
