/*
 * Builds the order detail page: it sets the order list's group header template, logs an analytics
 * event, and routes the hardware back button to the bound page model's BackCommand.
 */
using ElroVo.PageModels.Restaurant;
using Talteto.Shared.Pages;
using Xamarin.Essentials;

namespace ElroVo.Pages.Restaurant
{
    public partial class CustomerOrderDetailPage : BasePage
    {
        public CustomerOrderDetailPage()
        {
            InitializeComponent();
            // This must follow InitializeComponent, which creates OrderLinesView from the XAML.
            OrderLinesView.GroupHeaderTemplate = CreateProductGroupHeaderTemplate();

            _analyticsService.LogEvent("CustomerOrderDetailPage");
        }

        protected override bool OnBackButtonPressed()
        {
            // The command is queued to run after this method has already returned.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                (BindingContext as CustomerOrderDetailPageModel).BackCommand.Execute(null);
            });

            // Returning true suppresses the default pop, so BackCommand decides whether the page
            // closes.
            return true;
        }

    }
}
