/*
 * Builds the page's XAML layout, then logs one analytics event each time it is constructed.
 */
using Talteto.Shared.Pages;

namespace ElroVo.Pages.Restaurant
{
    public partial class ClaimsFilterPage : BasePage
    {
        public ClaimsFilterPage()
        {
            InitializeComponent();
            _analyticsService.LogEvent("ClaimsFilterPage");
        }
    }
}
