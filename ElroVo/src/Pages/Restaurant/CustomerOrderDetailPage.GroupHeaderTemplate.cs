/*
 * Builds the header template for each product group on the customer order page. Each header is a
 * gray grid holding one lookup label that shows the group's item count before a lowercase
 * translated word. Styles and colors come from the page's own resources first, then from the
 * application's.
 */
namespace ElroVo.Pages.Restaurant
{
    using Talteto.Shared.i18n;
    using ElroVo.Controls;
    using Xamarin.Forms;

    public partial class CustomerOrderDetailPage : Talteto.Shared.Pages.BasePage
    {
        private DataTemplate CreateProductGroupHeaderTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    BackgroundColor = (Color)FindStaticResource("cool_gray_20"),
                    Padding = new Thickness(12, 16, 12, 0)
                };

                var label = new TaltetoLookupLabel
                {
                    LineBreakMode = LineBreakMode.TailTruncation,
                    HorizontalTextAlignment = TextAlignment.Center
                };
                // Binds to the group object's Items.Count, so each group bound to this template
                // needs an Items collection.
                label.SetBinding(TaltetoLookupLabel.PrefixProperty, "Items.Count");
                // ProvideValue(null) translates at once, so the suffix is fixed when each header
                // is created.
                label.Suffix = (string)new TranslateExtension
                {
                    ConvertToLowerCase = true,
                    Text = "customerorderdetail.grouping.products.label"
                }.ProvideValue(null);
                label.MaxLines = 2;
                label.SetValue(TaltetoLookupLabel.SectionKeyProperty, "MaterialDetailGroup");
                label.SetValue(TaltetoLookupLabel.SubTypeProperty, "");
                // The group's Key drives the label's lookup, together with the fixed section key
                // and empty subtype.
                label.SetBinding(TaltetoLookupLabel.KeyProperty, "Key");
                label.Style = (Style)FindStaticResource("list_group_heading");
                label.VerticalTextAlignment = TextAlignment.Center;

                grid.Children.Add(label);
                return grid;
            });
        }

        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            // Reached only when the page has no resources or none under this key.
            return Application.Current.Resources[key];
        }
    }
}
