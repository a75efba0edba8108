/*
 * Restaurant page whose constructor loads its XAML layout, hides the back button and logs one
 * analytics event per instance.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Talteto.Shared.Pages;
using Talteto.Models;
using Plugin.SimpleAudioPlayer;
using Talteto.Backend;

namespace ElroVo.Pages.Restaurant
{
    public partial class OrdersDeliveriesPage : BasePage
    {
        public OrdersDeliveriesPage()
        {
            InitializeComponent();
            // Without this, the navigation bar would show a back arrow.
            NavigationPage.SetHasBackButton(this, false);
            _analyticsService.LogEvent("OrdersDeliveriesPage");
        }
    }
}
