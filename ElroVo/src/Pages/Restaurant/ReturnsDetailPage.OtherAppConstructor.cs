/*
 * Builds the return details page by storing the given returns model, loading the XAML and binding
 * the page to a new view model's cart, which gets this page's confirm and reorder commands.
 */
using Talteto.Backend.Restaurant;
using Talteto.Models.Restaurant;
using Talteto.Shared;
using Talteto.Shared.Pages;
using ElroVo.Mvvm;
using ElroVo.Mvvm.Restaurant;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    /// <summary>
    ///  Return Details Page
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReturnsDetailPage : BasePage
    {
        readonly RestaurantReturnsModel _returns;
        readonly ViewModels ViewModel;
        readonly ReturnModel addedlement = new ReturnModel();

        public ReturnsDetailPage(RestaurantReturnsModel returns)
        {
            _returns = returns;
            InitializeComponent();
            ViewModel = new ViewModels();
            BindingContext = ViewModel.Cart;
            // Binding targets the cart, so the cart's command properties point at this page's own
            // commands.
            ViewModel.Cart.ConfirmOrderCommand = ConfirmOrderCommand;
            ViewModel.Cart.ReorderCommand = ReorderCommand;
        }

    }
}
