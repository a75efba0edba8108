/*
 * Builds the page from its compiled XAML, then logs one analytics event per construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ElroVo.Controls.Events;

namespace ElroVo.Pages.Restaurant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventWizardCreateEditPage
    {
        public EventWizardCreateEditPage()
        {
            InitializeComponent();
            // Runs per page instance, not each time the page reappears.
            _analyticsService.LogEvent("EventWizardCreateEditPage");
        }
    }
}
