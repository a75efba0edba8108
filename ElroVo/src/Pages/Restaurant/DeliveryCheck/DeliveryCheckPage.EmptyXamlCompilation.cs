using Talteto.Shared.Enums;
using Talteto.Shared.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant.DeliveryCheck
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeliveryCheckPage : BasePage
    {
        
    }
}
