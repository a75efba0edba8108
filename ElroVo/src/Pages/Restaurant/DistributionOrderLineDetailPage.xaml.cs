/*
 * Code-behind that gives the change-log list its item template, logs a page-view event, and sends
 * the hardware back button to the page model's back command.
 */
using ElroVo.PageModels.Restaurant;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    public partial class DistributionOrderLineDetailPage : Talteto.Shared.Pages.BasePage
    {
        public DistributionOrderLineDetailPage()
        {
            InitializeComponent();
            // ChangeLogList exists only after InitializeComponent has loaded the XAML.
            BindableLayout.SetItemTemplate(ChangeLogList, CreateChangeLogItemTemplate());
            _analyticsService.LogEvent("DistributionOrderLineDetailPage");
        }

        protected override bool OnBackButtonPressed()
        {
            MainThread.BeginInvokeOnMainThread(() => { (BindingContext as DistributionOrderLineDetailPageModel).BackCommand.Execute(null); });

            // Returning true stops the default back navigation, so the page model's command
            // decides what happens.
            return true;
        }
    }
}
