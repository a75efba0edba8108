using Talteto.Models.Restaurant.ShoppingBasket;
using Talteto.Shared.Pages;
using ElroVo.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
	public partial class ShoppingBasketPage : BasePage
	{
	}
}
