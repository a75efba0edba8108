/*
 * Page that logs an analytics event when created and hands the hardware back button to its page
 * model's back command.
 */
using ElroVo.PageModels.Restaurant;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static ElroVo.Controls.AppFrame;
using Talteto.Shared.Pages;
using Xamarin.Essentials;

namespace ElroVo.Pages.Restaurant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderHeaderPage : BasePage
    {
        public OrderHeaderPage()
        {
            InitializeComponent();

            _analyticsService.LogEvent("OrderHeaderPage");
        }

        protected override bool OnBackButtonPressed()
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (BindingContext is OrderHeaderPageModel obj && obj.BackCommand != null && obj.BackCommand.CanExecute(null))
                    obj.BackCommand.Execute(null);
            });

            // Returning true blocks default back navigation, so the page only leaves if the queued
            // command exists and can run.
            return true;
        }
    }
}
