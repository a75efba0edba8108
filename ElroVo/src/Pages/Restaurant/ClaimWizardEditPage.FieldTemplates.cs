/*
 * Builds the data templates that turn each claim field item into its matching view cell, one
 * factory per field kind. Each template's lambda runs once for every cell created, so the bindings
 * set inside attach to that one cell. Bindings without an explicit source resolve against the
 * field item itself, while those with the page as source reach the page's view model.
 */
using Talteto.Shared.Pages;
using ElroVo.Controls.Cells.Claims;
using Xamarin.Forms;

namespace ElroVo.Pages.Restaurant
{
    /// <summary>
    /// This page shows a list of field claims that can be entered by the user.
    /// </summary>
    public partial class ClaimWizardEditPage : BasePage
    {
        private BasePage claimWizardPage;
        private Button HeadsUpButton;

        private DataTemplate CreateStringClaimFieldTemplate()
        {
            // The string, email, date and text cells get no bindings here, so any bindings they
            // need are set inside their own classes.
            return new DataTemplate(() => new StringClaimFieldViewCell());
        }

        private DataTemplate CreateEmailClaimFieldTemplate()
        {
            return new DataTemplate(() => new EmailClaimFieldViewCell());
        }

        private DataTemplate CreateDateClaimFieldTemplate()
        {
            return new DataTemplate(() => new DateClaimFieldViewCell());
        }

        private DataTemplate CreateTextClaimFieldTemplate()
        {
            return new DataTemplate(() => new TextClaimFieldViewCell());
        }

        private DataTemplate CreateSwitchClaimFieldTemplate()
        {
            return new DataTemplate(() =>
            {
                var cell = new SwitchClaimFieldViewCell();
                cell.SetBinding(SwitchClaimFieldViewCell.ValueProperty, new Binding("Value", BindingMode.TwoWay));
                // The page is the source here, so this path reads the page's BindingContext
                // instead of the field item.
                cell.SetBinding(SwitchClaimFieldViewCell.SwitchValueChangedCommandProperty, new Binding("BindingContext.SwitchValueChangedCommand", source: this));
                return cell;
            });
        }

        private DataTemplate CreateGuestCallClaimFieldTemplate()
        {
            return new DataTemplate(() =>
            {
                var cell = new GuestCallClaimFieldViewCell();
                // Passes the page's view model to the cell, which its item binding cannot reach.
                cell.SetBinding(BaseClaimFieldViewCell.ParentContextProperty, new Binding("BindingContext", source: this));
                // TwoWay writes the user's entry back to the item's Value.
                cell.SetBinding(GuestCallClaimFieldViewCell.ValueProperty, new Binding("Value", BindingMode.TwoWay));
                cell.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsEnabled"));
                cell.SetBinding(GuestCallClaimFieldViewCell.IsValidProperty, new Binding("IsValid"));
                cell.SetBinding(GuestCallClaimFieldViewCell.IsRequiredProperty, new Binding("IsRequired"));
                return cell;
            });
        }

        private DataTemplate CreatePictureClaimFieldTemplate()
        {
            return new DataTemplate(() =>
            {
                var cell = new PictureClaimFieldViewCell();
                cell.SetBinding(BaseClaimFieldViewCell.ParentContextProperty, new Binding("BindingContext", source: this));
                return cell;
            });
        }
    }
}
