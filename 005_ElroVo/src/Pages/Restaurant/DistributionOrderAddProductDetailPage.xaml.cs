using FFImageLoading.Transformations;
using Talteto.Shared.FreshMVVM;
using Talteto.Shared.Helpers;
using Talteto.Shared.Pages;
using Talteto.Shared.ViewModels.Restaurant;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DistributionOrderAddProductDetailPage : BasePage
    {
        public DistributionOrderAddProductDetailPage()
        {
            // Builds the page from XAML, including the MultiplesValidation view kept in Resources.
            InitializeComponent();
        }
    }
}
