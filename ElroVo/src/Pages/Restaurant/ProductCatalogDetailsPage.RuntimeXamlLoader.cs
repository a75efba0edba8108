/*
 * Builds the page from its XAML at runtime, then stores three named elements in fields.
 */
namespace ElroVo.Pages.Restaurant
{
    using Talteto.Shared.Pages;
    using Xamarin.Forms;

    public partial class ProductCatalogDetailsPage : BasePage
    {
        void __InitComponentRuntime ()
    {
        Xamarin.Forms.Xaml.Extensions.LoadFromXaml (this, typeof(ProductCatalogDetailsPage));
        // These lookups must follow LoadFromXaml, because the named elements exist only once the
        // XAML is loaded.
        productDetailPage = this.FindByName<Talteto.Shared.Pages.BasePage> ("productDetailPage");
        ShopBackgroundColor = this.FindByName<Xamarin.Forms.Grid> ("ShopBackgroundColor");
        CartIcon = this.FindByName<Xamarin.Forms.Label> ("CartIcon");
    }
    }
}
