using Talteto.Shared.Pages;

namespace ElroVo.Pages.Restaurant
{
    public partial class ClaimWizardEditPage : BasePage
    {
        public ClaimWizardEditPage()
		{
			InitializeComponent();
			// Logged once per page instance, because it runs in the constructor.
			_analyticsService.LogEvent("ClaimWizardEditPage");
		}
    }
}
