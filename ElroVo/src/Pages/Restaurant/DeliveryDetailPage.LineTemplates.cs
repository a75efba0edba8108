/*
 * Builds two delivery-line cell templates, a plain one and a claim-needed one that also exposes a
 * claim command, binding each view's commands to the page's BindingContext so rows can reach
 * page-level commands.
 */
using Talteto.Shared.Pages;
using ElroVo.Controls.Cells.Deliveries;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeliveryDetailPage : BasePage
    {
        private DataTemplate CreateDeliveryLineTemplate()
        {
            // The factory runs for each cell the list creates, so every row gets its own view and
            // bindings.
            return new DataTemplate(() =>
            {
                var lineView = new DeliveryLineView();
                lineView.SetBinding(DeliveryLineView.DeliveryLineSelectedCommandProperty,
                    new Binding("BindingContext.DeliveryLineSelectedCommand", source: this));
                lineView.SetBinding(DeliveryLineView.ChangeQuantityCommandProperty,
                    new Binding("BindingContext.ChangeQuantityCommand", source: this));
                return new ViewCell { View = lineView };
            });
        }

        private DataTemplate CreateDeliveryLineClaimNeededTemplate()
        {
            return new DataTemplate(() =>
            {
                var lineView = new DeliveryLineClaimNeededView();
                lineView.SetBinding(DeliveryLineClaimNeededView.DeliveryLineSelectedCommandProperty,
                    new Binding("BindingContext.DeliveryLineSelectedCommand", source: this));
                lineView.SetBinding(DeliveryLineClaimNeededView.ChangeQuantityCommandProperty,
                    new Binding("BindingContext.ChangeQuantityCommand", source: this));
                // Only this variant binds StartClaimCommand.
                lineView.SetBinding(DeliveryLineClaimNeededView.StartClaimCommandProperty,
                    new Binding("BindingContext.StartClaimCommand", source: this));
                return new ViewCell { View = lineView };
            });
        }
    }
}
