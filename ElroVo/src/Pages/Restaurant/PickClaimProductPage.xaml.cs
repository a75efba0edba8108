/*
 * Builds the page's XAML-defined controls, then logs one analytics event named after the page.
 */
using Xamarin.Forms;

namespace ElroVo.Pages.Restaurant
{
    public partial class PickClaimProductPage
    {
        public PickClaimProductPage()
        {
            InitializeComponent();
            _analyticsService.LogEvent("PickClaimProductPage");
        }
    }
}
