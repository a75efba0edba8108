/*
 * Builds the page's XAML-defined view, then logs one analytics event each time the page is
 * constructed.
 */
using Talteto.Shared.Pages;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    public partial class ReturnsDetailPage : BasePage
    {
        public ReturnsDetailPage()
        {
            InitializeComponent();
            _analyticsService.LogEvent("ReturnsDetailPage");
        }
    }
}
