/*
 * Builds one order-line view per item, for a list on the distribution order detail page. Only
 * ShowOverlay binds to the item itself. The six command properties bind to the commands of the
 * page's binding context, which the view finds by walking up to the enclosing
 * DistributionOrderDetailPage.
 */
using Talteto.Shared.Pages;
using ElroVo.Controls;
using Xamarin.Forms;

namespace ElroVo.Pages.Restaurant
{
    public partial class DistributionOrderDetailPage : BasePage
    {
        private sealed partial class de
        {
            internal object LoadDataTemplate()
            {
                var controls = new DistributionOrderLineView();
                // No source is given, so the path resolves against the line item this template is
                // applied to.
                controls.SetBinding(DistributionOrderLineView.ShowOverlayProperty, new Binding("ShowOverlay"));
                // Every line binds to the same page-level commands rather than to its own item.
                controls.SetBinding(DistributionOrderLineView.ItemSelectedCommandProperty, PageBinding("BindingContext.OrderLineSelectedCommand"));
                controls.SetBinding(DistributionOrderLineView.ToggleOverlayCommandProperty, PageBinding("BindingContext.ToggleOverlayCommand"));
                controls.SetBinding(DistributionOrderLineView.AddQuantityCommandProperty, PageBinding("BindingContext.AddQuantityCommand"));
                controls.SetBinding(DistributionOrderLineView.RemoveQuantityCommandProperty, PageBinding("BindingContext.RemoveQuantityCommand"));
                controls.SetBinding(DistributionOrderLineView.UpdateQuantityCommandProperty, PageBinding("BindingContext.UpdateQuantityCommand"));
                controls.SetBinding(DistributionOrderLineView.ManualChangeCommandProperty, PageBinding("BindingContext.ManualChangeCommand"));
                return controls;
            }

            /// <summary>
            /// FindAncestor resolves only once the view sits under the page in the visual tree.
            /// </summary>
            private static Binding PageBinding(string path)
            {
                return new Binding(path, source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(DistributionOrderDetailPage)));
            }
        }
    }
}
