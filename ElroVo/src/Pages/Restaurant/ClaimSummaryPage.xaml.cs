/*
 * Page code-behind that loads its XAML layout and records an analytics event on construction.
 */
using Talteto.Models.Restaurant;
using Talteto.Shared.Pages;
using Xamarin.Forms;

namespace ElroVo.Pages.Restaurant
{
    public partial class ClaimSummaryPage : BasePage
    {
        public ClaimSummaryPage()
        {
            InitializeComponent();
            // Runs once per instance, not each time the page appears.
            _analyticsService.LogEvent("ClaimSummaryPage");
        }
    }
}
