/*
 * Builds the item template for the material-group filter chips: each item becomes a rounded
 * PancakeView holding a label that shows the item's Name. Tapping a chip sends the item to the
 * page's toggle command. Its IsSelected value switches the chip and label to their selected
 * styles. Styles come from the page resources first, then the application resources.
 */
using Talteto.Shared.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    public partial class CustomerOrderDetailFilterPage : BasePage
    {
        private DataTemplate CreateMaterialGroupTemplate ()
        {
            return new DataTemplate (() =>
            {
                // Each call of the template factory builds a separate chip, so every list item
                // gets its own view and gesture recognizer.
                var border = new global::Xamarin.Forms.PancakeView.PancakeView
                {
                    Style = FindStyle ("input_filter"),
                    Margin = new Thickness (0, 0, 8, 8),
                    HorizontalOptions = LayoutOptions.Start
                };

                var tap = new TapGestureRecognizer ();
                // The template's BindingContext is the list item, so the command is read from
                // filterPage's BindingContext through an explicit source.
                tap.SetBinding (TapGestureRecognizer.CommandProperty, new Binding ("BindingContext.ToggleMaterialGroupCommand", source: filterPage));
                // The "." path passes the whole item as the parameter, so the command can tell
                // which group to toggle.
                tap.SetBinding (TapGestureRecognizer.CommandParameterProperty, new Binding ("."));
                border.GestureRecognizers.Add (tap);

                var borderSelected = new DataTrigger (typeof (global::Xamarin.Forms.PancakeView.PancakeView))
                {
                    Binding = new Binding ("IsSelected"),
                    Value = true
                };
                // While IsSelected is true, the trigger replaces the whole Style. When it turns
                // false, the chip goes back to "input_filter".
                borderSelected.Setters.Add (new Setter { Property = VisualElement.StyleProperty, Value = FindStyle ("input_filter_selected") });
                border.Triggers.Add (borderSelected);

                var label = new Label
                {
                    LineBreakMode = LineBreakMode.TailTruncation,
                    Style = FindStyle ("input_filter_label"),
                    VerticalTextAlignment = TextAlignment.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                label.SetBinding (Label.TextProperty, new Binding ("Name"));

                var labelSelected = new DataTrigger (typeof (Label))
                {
                    Binding = new Binding ("IsSelected"),
                    Value = true
                };
                labelSelected.Setters.Add (new Setter { Property = VisualElement.StyleProperty, Value = FindStyle ("input_filter_label_selected") });
                label.Triggers.Add (labelSelected);

                border.Content = label;
                return border;
            });
        }

        private Style FindStyle (string key)
        {
            // A key found in the page's own resources overrides the application-wide entry of the
            // same name.
            if (Resources != null && Resources.TryGetValue (key, out var value))
                return (Style)value;
            return (Style)Application.Current.Resources[key];
        }
    }
}
