/*
 * Shows a customer order's details. When the page appears, it subscribes to its view model's
 * navigation requests and then loads the data. Each request becomes either a pop back or a move to
 * the order list.
 */
using System;
using System.Threading.Tasks;
using Talteto.Models;
using Talteto.Shared.Pages;
using ElroVo.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerOrderDetailPage : BasePage
    {
        public CustomerOrderDetailPage()
        {
            InitializeComponent();
        }

        protected override async Task OnAppearingAsync()
        {
            await base.OnAppearingAsync();

            // Nothing is wired or loaded when the binding context is null or some other type.
            if (BindingContext is CustomerOrderDetailPageModel vm)
            {
                // Subscribing before the load lets a request raised during loading reach the
                // handler.
                vm.NavigationRequested += HandleNavigationRequested;

                await vm.LoadDataCommand.ExecuteAsync();
            }
        }

        private async void HandleNavigationRequested(
            object sender, CustomerOrderDetailPageModel.Navigation e)
        {
            // Any other navigation value matches no case and does nothing.
            switch (e)
            {
                case CustomerOrderDetailPageModel.Navigation.GoBack:
                    await CoreMethods.PopPageModel();
                    break;
                case CustomerOrderDetailPageModel.Navigation.GoToOrders:
                    await CoreMethods.PushPageModelAfterPopSelf<
                        CustomerOrderListPageModel>(
                        keepAndSetData: true);
                    break;
            }
        }
    }
}
