/*
 * Code-behind for a Xamarin.Forms page that builds its XAML layout, then records one analytics
 * event each time it is constructed.
 */
using System.Reactive.Linq;
using Talteto.Shared.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant.DeliveryCheck
{
    public partial class DeliveryProductDetailPage : BasePage
    {
        public DeliveryProductDetailPage()
        {
            InitializeComponent();

            // The event fires per construction, not per appearance.
            _analyticsService.LogEvent("DeliveryProductDetailPage");
        }
    }
}
