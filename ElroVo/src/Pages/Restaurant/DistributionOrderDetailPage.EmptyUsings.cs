using FormsToolkit;
using Talteto.Backend;
using Talteto.Models.Orders;
using Talteto.Shared.Pages;
using ElroVo.ViewModels;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DistributionOrderDetailPage : BasePage
    {
    }

}
