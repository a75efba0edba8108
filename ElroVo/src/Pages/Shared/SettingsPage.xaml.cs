/*
 * Settings page code-behind: builds its compiled XAML layout, then logs a SettingsPage analytics
 * event.
 */
using Talteto.Shared.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Shared {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : BasePage {
        public SettingsPage()
        {
            InitializeComponent();

            // Logged after InitializeComponent, so the event fires only once the page has been
            // built.
            _analyticsService.LogEvent("SettingsPage");
        }
    }
}
