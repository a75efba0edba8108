/*
 * Sets up the delivery line detail page: it fills the change log list's item template, logs a
 * page-view event, and sends the hardware back button to the page model's back command.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace ElroVo.Pages.Restaurant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeliveryLineDetailPage : Talteto.Shared.Pages.BasePage
    {
        public DeliveryLineDetailPage()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates ChangeLogList from the XAML.
            ChangeLogList.ItemTemplate = ChangeLogItemTemplate;
            _analyticsService.LogEvent("DeliveryLineDetailPage");
        }
        protected override bool OnBackButtonPressed()
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                (BindingContext as PageModels.Restaurant.DeliveryLineDetailPageModel).BackCommand.Execute(null);
            });
            // Returning true cancels the default back navigation, so only the queued BackCommand
            // decides what happens.
            return true;
        }
    }
}
