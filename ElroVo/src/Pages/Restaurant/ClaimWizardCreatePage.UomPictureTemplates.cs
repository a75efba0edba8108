/*
 * Builds data templates for two kinds of claim field cells, wiring each cell's properties either
 * to its list item or, through source: this, to the page's binding context, so cells can reach
 * page-level commands and the claim's product. Resource lookup checks the page's resources first,
 * then the application's, and returns null when neither has the key.
 */
namespace ElroVo.Pages.Restaurant
{
    using Talteto.Shared.Pages;
    using ElroVo.Controls.Cells.Claims;
    using Xamarin.Forms;

    /// <summary>
    /// Claim wizard create page XAML code.
    /// </summary>
    public partial class ClaimWizardCreatePage : BasePage
    {
        private DataTemplate CreateUomClaimFieldTemplate()
        {
            return new DataTemplate(() =>
            {
                var uomClaimFieldViewCell = new UomClaimFieldViewCell();
                // Because the source is the page rather than the list item, the cell can call the
                // command on the page's context.
                uomClaimFieldViewCell.SetBinding(
                    UomClaimFieldViewCell.UomValueChangedCommandProperty,
                    new Binding("BindingContext.UomValueChangedCommand", source: this));
                // OneWay means the cell never writes back to the item's Value.
                uomClaimFieldViewCell.SetBinding(
                    UomClaimFieldViewCell.SelectedValueProperty,
                    new Binding("Value", BindingMode.OneWay));
                // If the converter is not found or is not an IValueConverter, the cast gives null
                // and the flag reaches the cell without being negated.
                uomClaimFieldViewCell.SetBinding(
                    UomClaimFieldViewCell.ShowSuUomKeyProperty,
                    new Binding(
                        "BindingContext.Claim.Product.IsWeightBasedSW",
                        converter: FindTemplateResource("NegateBooleanConverter") as IValueConverter,
                        source: this));
                uomClaimFieldViewCell.SetBinding(
                    UomClaimFieldViewCell.SuUomKeyProperty,
                    new Binding("BindingContext.Claim.Product.SuUomKey", source: this));
                uomClaimFieldViewCell.SetBinding(
                    UomClaimFieldViewCell.IndUomKeyProperty,
                    new Binding("BindingContext.Claim.Product.IndUomKey", source: this));
                return uomClaimFieldViewCell;
            });
        }

        private DataTemplate CreatePictureClaimFieldTemplate()
        {
            return new DataTemplate(() =>
            {
                var pictureClaimFieldViewCell = new PictureClaimFieldViewCell();
                // The picture cell gets the page's whole binding context as its parent context.
                pictureClaimFieldViewCell.SetBinding(
                    BaseClaimFieldViewCell.ParentContextProperty,
                    new Binding("BindingContext", source: this));
                return pictureClaimFieldViewCell;
            });
        }

        private object FindTemplateResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            // Application.Current may be null, so the app-level lookup is skipped and null is
            // returned.
            var appResources = Application.Current?.Resources;
            if (appResources != null && appResources.TryGetValue(key, out value))
            {
                return value;
            }

            return null;
        }
    }
}
