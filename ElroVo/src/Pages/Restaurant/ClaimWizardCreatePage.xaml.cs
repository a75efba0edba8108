/*
 * Builds the claim wizard creation page from its compiled XAML layout, then logs an analytics
 * event for each constructed instance.
 */
using Talteto.Shared.Services;
using Talteto.Shared.Utils;
using Talteto.Shared.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimWizardCreatePage : BasePage
    {
        public ClaimWizardCreatePage()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so the event is logged only if the layout loads
            // without throwing.
            _analyticsService.LogEvent("ClaimWizardCreatePage");
        }

    }
}
