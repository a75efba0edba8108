using Talteto.Shared.Pages;
using ElroVo.PageModels.Restaurant;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace ElroVo.Pages.Restaurant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeliveryGroupPage : BasePage
    {
    }
}
