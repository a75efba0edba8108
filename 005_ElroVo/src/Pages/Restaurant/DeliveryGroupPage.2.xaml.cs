using Talteto.Shared.Pages;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeliveryGroupPage : BasePage
    {
    }
}
