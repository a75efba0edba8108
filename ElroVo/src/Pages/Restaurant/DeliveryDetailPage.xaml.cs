/*
 * Builds the page from its XAML layout, then logs one analytics event on each construction.
 */
using Talteto.Shared.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    public partial class DeliveryDetailPage : BasePage
    {
        public DeliveryDetailPage()
        {
            InitializeComponent();
            // The event name is the class name, DeliveryDetailPage.
            _analyticsService.LogEvent(nameof(DeliveryDetailPage));

        }
    }
}
