using ElroVo.PageModels.Restaurant;
using Talteto.Shared.Pages;


using Xamarin.Forms;
using Xamarin.Forms.Xaml;


[assembly: XamlCompilation(XamlCompilationOptions.Compile)]
namespace ElroVo.Pages.Restaurant
{
    public partial class ShoppingBasketPage : BasePage
    {
    }
}
