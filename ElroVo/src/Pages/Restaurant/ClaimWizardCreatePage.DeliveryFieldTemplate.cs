/*
 * Builds the list template for delivery claim fields: each cell gets the page's view model plus
 * the claim's product and delivery, bound from the page.
 */
namespace ElroVo.Pages.Restaurant
{
    using Talteto.Shared.Pages;
    using ElroVo.Controls.Cells.Claims;
    using Xamarin.Forms;

    public partial class ClaimWizardCreatePage : BasePage
    {
        private DataTemplate CreateDeliveryClaimFieldTemplate()
        {
            return new DataTemplate(() =>
            {
                var cell = new DeliveryClaimFieldViewCell();
                // Using the page as binding source keeps these paths resolving against the page's
                // context, not the cell's own list item.
                cell.SetBinding(BaseClaimFieldViewCell.ParentContextProperty, new Binding("BindingContext", source: this));
                cell.SetBinding(DeliveryClaimFieldViewCell.ProductProperty, new Binding("BindingContext.Claim.Product", source: this));
                cell.SetBinding(DeliveryClaimFieldViewCell.DeliveryProperty, new Binding("BindingContext.Claim.Delivery", source: this));
                return cell;
            });
        }
    }
}
