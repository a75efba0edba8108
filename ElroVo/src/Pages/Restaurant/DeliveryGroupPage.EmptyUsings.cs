using ElroVo.PageModels.Restaurant;
using Talteto.Shared.Pages;
using Xamanimation;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeliveryGroupPage : BasePage
    {
    }
}
