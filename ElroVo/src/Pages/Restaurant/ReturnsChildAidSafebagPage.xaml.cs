/*
 * Code-behind for a page that logs an analytics event when created and sends the hardware back
 * button to the bound page model's back command.
 */
using System.ComponentModel;
using ElroVo.PageModels.Restaurant;
using Talteto.Shared.Pages;
using Xamarin.Essentials;

namespace ElroVo.Pages.Restaurant
{
    [DesignTimeVisible(false)]
    public partial class ReturnsChildAidSafebagPage : BasePage
    {
        public ReturnsChildAidSafebagPage()
        {
            InitializeComponent();
            _analyticsService.LogEvent("ReturnsChildAidSafebagPage");
        }

        protected override bool OnBackButtonPressed()
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                var model = BindingContext as ReturnsChildAidSafebagPageModel;
                model.BackCommand.Execute(null);
            });

            // Returning true cancels the default back navigation, leaving it to the command.
            return true;
        }
    }
}
