using ElroVo.PageModels.Restaurant;
using Talteto.Shared.Pages;


using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Talteto.Models.Orders.DTO;
using Order = ElroVo.Models.Order;


[assembly: XamlCompilation(XamlCompilationOptions.Compile)]
namespace ElroVo.Pages.Restaurant
{
    [XamlFilePath("Pages/Restaurant/ShoppingBasketPage.xaml")]
    public partial class ShoppingBasketPage : BasePage
    {
    }
}
