/*
 * Builds the group-header template for this page's grouped list: a gray padded grid holding one
 * centered label that shows the group's item count and key with a translated, lower-cased suffix.
 * Colors and styles come from FindResource, which checks page resources before application
 * resources.
 */
using Talteto.Shared.i18n;
using Talteto.Shared.Pages;
using ElroVo.Controls;
using ElroVo.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    public partial class DistributionOrderDetailPage : BasePage
    {
        DataTemplate CreateGroupHeaderTemplate()
        {
            // The factory runs for each header created, so every group gets its own grid and
            // label.
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    BackgroundColor = (Color)FindResource("cool_gray_20"),
                    Padding = new Thickness(12, 16, 12, 0)
                };

                var label = new TaltetoLookupLabel
                {
                    LineBreakMode = LineBreakMode.TailTruncation,
                    HorizontalTextAlignment = TextAlignment.Center
                };
                // Binding paths resolve against each header's binding context, which must expose
                // Items.Count and Key.
                label.SetBinding(TaltetoLookupLabel.PrefixProperty, "Items.Count");
                // Calling ProvideValue directly gets the translated text once, when the header is
                // built, instead of through a binding.
                label.Suffix = (string)((IMarkupExtension)new TranslateExtension
                {
                    ConvertToLowerCase = true,
                    Text = "distributionorderdetail.grouping.products.label"
                }).ProvideValue(null);
                label.MaxLines = 2;
                label.SetValue(TaltetoLookupLabel.SectionKeyProperty, "MaterialDetailGroup");
                label.SetValue(TaltetoLookupLabel.SubTypeProperty, "");
                label.SetBinding(TaltetoLookupLabel.KeyProperty, "Key");
                label.Style = (Style)FindResource("list_group_heading");
                label.VerticalTextAlignment = TextAlignment.Center;

                grid.Children.Add(label);
                return grid;
            });
        }

        /// <summary>
        /// Page-level resources take precedence. A key missing from both dictionaries makes the
        /// application indexer throw.
        /// </summary>
        object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
