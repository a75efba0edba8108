using System.CodeDom.Compiler;
using Talteto.Models.Restaurant;
using Talteto.Shared.Utils;
using FFImageLoading.Forms;
using Talteto.Shared.Services;
using Xamarin.Forms;
using Talteto.Shared.Pages;
using Xamarin.Forms.Xaml;
using Talteto.Shared.Controls;

namespace ElroVo.Pages.Restaurant
{
    [XamlFilePath("Pages/Restaurant/OrdersDeliveriesPage.xaml")]
    public partial class OrdersDeliveriesPage : BasePage
    {
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.CollectionView DeliveriesListView;
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Talteto.Shared.Pages.BasePage BrowseDeliveriesPage;

        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void __InitComponentRuntime()
        {

            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(OrdersDeliveriesPage));
            BrowseDeliveriesPage = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Talteto.Shared.Pages.BasePage>(this, "BrowseDeliveriesPage");
            DeliveriesListView = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.CollectionView>(this, "DeliveriesListView");


        }
    }
}
