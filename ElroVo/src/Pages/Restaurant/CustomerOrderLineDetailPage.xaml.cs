/*
 * Page whose constructor binds the change-log list's item template and logs an analytics event,
 * and whose back button defers to the page model's BackCommand.
 */
using ElroVo.PageModels.Restaurant;
using Talteto.Shared.Pages;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerOrderLineDetailPage : BasePage
    {
        public CustomerOrderLineDetailPage()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates the named XAML elements used here.
            Xamarin.Forms.BindableLayout.SetItemTemplate(ChangeLogList, ChangeLogItemTemplate);

            _analyticsService.LogEvent("CustomerOrderLineDetailPage");
        }

        protected override bool OnBackButtonPressed()
        {

            MainThread.BeginInvokeOnMainThread(()=> {
                (BindingContext as CustomerOrderLineDetailPageModel).BackCommand.Execute(null);
            });

            // Returning true cancels default back navigation, leaving it to BackCommand.
            return true;
        }
    }
}
