/*
 * Builds list-cell templates for delivery lines. Each template creates a line view, wraps it in a
 * ViewCell, and binds its command properties to commands on the page's BindingContext. The
 * claim-done cell also gets a quantity-change command, while the two history cells get line
 * selection only.
 */
using ElroVo.Controls.Cells.Deliveries;
using Talteto.Shared.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    public partial class DeliveryDetailPage : BasePage
    {
        private DataTemplate CreateClaimDoneLineTemplate()
        {
            // The factory runs once per created cell. Binding with source this resolves the path
            // against the page, so every row reaches the page context's commands rather than its
            // own row item.
            return new DataTemplate(() =>
            {
                var lineView = new DeliveryLineClaimDoneView();
                lineView.SetBinding(DeliveryLineClaimDoneView.DeliveryLineSelectedCommandProperty,
                    new Binding("BindingContext.DeliveryLineSelectedCommand", source: this));
                // Only this template wires ChangeQuantityCommand.
                lineView.SetBinding(DeliveryLineClaimDoneView.ChangeQuantityCommandProperty,
                    new Binding("BindingContext.ChangeQuantityCommand", source: this));
                return new ViewCell { View = lineView };
            });
        }

        private DataTemplate CreateHistoryLineTemplate()
        {
            return new DataTemplate(() =>
            {
                var lineView = new DeliveryLineHistoryView();
                lineView.SetBinding(DeliveryLineHistoryView.DeliveryLineSelectedCommandProperty,
                    new Binding("BindingContext.DeliveryLineSelectedCommand", source: this));
                return new ViewCell { View = lineView };
            });
        }

        /// <summary>
        /// Same shape as the history template, differing only in the claim-specific view type.
        /// </summary>
        private DataTemplate CreateHistoryClaimLineTemplate()
        {
            return new DataTemplate(() =>
            {
                var lineView = new DeliveryLineHistoryClaimView();
                lineView.SetBinding(DeliveryLineHistoryClaimView.DeliveryLineSelectedCommandProperty,
                    new Binding("BindingContext.DeliveryLineSelectedCommand", source: this));
                return new ViewCell { View = lineView };
            });
        }
    }
}
