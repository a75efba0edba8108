/*
 * Builds this page's XAML-defined layout, then logs one analytics event naming the page.
 */
using Talteto.Shared.Pages;
using Talteto.Shared.Controls;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace ElroVo.Pages.Restaurant
{
    public partial class DistributionOrderAddProductPage : BasePage
    {
        public DistributionOrderAddProductPage()
        {
            InitializeComponent();

            // Runs in the constructor, so it logs once per page instance created.
            _analyticsService.LogEvent("DistributionOrderAddProductPage");
        }
    }
}
