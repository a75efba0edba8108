/*
 * Builds the cell template for a claim summary list, in which each item shows its specifications
 * through a repeater followed by a thin separator line. Cells whose Skip value is true are hidden,
 * and data triggers hide the separator for a fixed set of group keys. FindResource supplies the
 * converter, template selector and color, looking on the page first and then in the application
 * resources.
 */
using Talteto.Models.Enums;
using Talteto.Shared.i18n;
using Talteto.Shared.Pages;
using ElroVo.Controls;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    public partial class ClaimSummaryPage : BasePage
    {
        /// <summary>
        /// Group keys whose separator line is hidden; each is compared for equality with the bound
        /// SpecificationGroupKey.
        /// </summary>
        private static readonly string[] GroupsWithoutSeparator = { "QUANTITY", "UOM", "DELIVERY" };

        private DataTemplate CreateClaimItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var cell = new ViewCell();

                var container = new StackLayout();
                // The negating converter hides the container when Skip is true; if the resource is
                // absent, the cast gives null and Skip is bound without negation.
                container.SetBinding(VisualElement.IsVisibleProperty,
                    new Binding("Skip", converter: (IValueConverter)FindResource("NegateBooleanConverter")));

                var specifications = new Repeater
                {
                    ItemTemplateSelector = (DataTemplateSelector)FindResource("ClaimSummaryTemplateSelector")
                };
                specifications.SetBinding(Repeater.ItemsSourceProperty, "ClaimSpecifications");
                container.Children.Add(specifications);

                var separator = new BoxView
                {
                    Margin = new Thickness(8d, 24d),
                    HeightRequest = 1d
                };
                // If the color resource is missing or not a Color, the separator keeps its default
                // background.
                if (FindResource("cool_gray_30") is Color separatorColor)
                {
                    separator.BackgroundColor = separatorColor;
                }

                foreach (var groupKey in GroupsWithoutSeparator)
                {
                    // One trigger per key, so an item whose key is "UOM" sets the separator
                    // invisible.
                    var trigger = new DataTrigger(typeof(BoxView))
                    {
                        Binding = new Binding("SpecificationGroupKey"),
                        Value = groupKey
                    };
                    trigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = false });
                    separator.Triggers.Add(trigger);
                }

                container.Children.Add(separator);

                cell.View = container;
                return cell;
            });
        }

        private object FindResource(string key)
        {
            // Page resources take precedence over application resources, and the method returns
            // null when neither holds the key.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }

            return null;
        }
    }
}
