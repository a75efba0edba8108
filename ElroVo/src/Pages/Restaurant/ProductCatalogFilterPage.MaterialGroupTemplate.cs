/*
 * Builds the item template for the material-group filter chips on the product catalog filter page.
 * Each item becomes a rounded border holding a truncating name label. Tapping it sends the item to
 * the page view model's toggle command, and data triggers switch the border and label to their
 * selected styles while the item's IsSelected is true. GetStyle resolves every style, checking
 * page resources before application resources.
 */
using System.Reactive.Linq;
using FFImageLoading.Forms;
using Talteto.Models.Enums;
using Talteto.Shared.Controls;
using Talteto.Shared.Helpers;
using Talteto.Shared.Interfaces;
using Talteto.Shared.Styles;
using Talteto.Shared.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;
using Talteto.Shared.Pages;
namespace ElroVo.Pages.Restaurant
{
    public partial class ProductCatalogFilterPage : BasePage
    {
        private DataTemplate CreateMaterialGroupTemplate()
        {
            return new DataTemplate(() =>
            {
                var border = new PancakeView
                {
                    Style = GetStyle("input_filter"),
                    Margin = new Thickness(0, 0, 8, 8),
                    HorizontalOptions = LayoutOptions.Start
                };

                var tap = new TapGestureRecognizer();
                // The source is the page, so the path reaches the page's BindingContext rather
                // than the item, which is the cell's own context.
                tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ToggleMaterialGroupCommand", source: this));
                // The "." path passes the bound item itself as the command parameter.
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                border.GestureRecognizers.Add(tap);

                // When IsSelected turns false the trigger unapplies and the base style set on the
                // border comes back.
                var borderTrigger = new DataTrigger(typeof(PancakeView))
                {
                    Binding = new Binding("IsSelected"),
                    Value = true
                };
                borderTrigger.Setters.Add(new Setter
                {
                    Property = VisualElement.StyleProperty,
                    Value = GetStyle("input_filter_selected")
                });
                border.Triggers.Add(borderTrigger);

                var label = new Label
                {
                    LineBreakMode = LineBreakMode.TailTruncation
                };
                label.SetBinding(Label.TextProperty, "Name");
                label.Style = GetStyle("input_filter_label");
                label.VerticalTextAlignment = TextAlignment.Center;
                label.VerticalOptions = LayoutOptions.Center;

                var labelTrigger = new DataTrigger(typeof(Label))
                {
                    Binding = new Binding("IsSelected"),
                    Value = true
                };
                labelTrigger.Setters.Add(new Setter
                {
                    Property = VisualElement.StyleProperty,
                    Value = GetStyle("input_filter_label_selected")
                });
                label.Triggers.Add(labelTrigger);

                border.Content = label;
                return border;
            });
        }

        private Style GetStyle(string key)
        {
            // Page resources take precedence over application resources for the same key. A page
            // entry that is not a Style returns null instead of falling through to the application
            // lookup.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value as Style;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as Style;
            // A null result leaves the element's style unset.
            return null;
        }
    }
}
