/*
 * Filter page with two tabs, temperature zone and SSCC; tapping either one shows its panel and
 * border and hides the other's, so after any tap only one panel is visible.
 */
using Talteto.Shared.Pages;
using Xamarin.Forms;

namespace ElroVo.Pages.Restaurant.DeliveryCheck
{
    public partial class DeliveryCheckFilterPage : BasePage
    {
        public DeliveryCheckFilterPage()
		{
			InitializeComponent();
            _analyticsService.LogEvent("DeliveryCheckFilterPage");
        }

        /// <summary>
        /// Borders are hidden with Opacity 0, which keeps their layout space, while the panels use
        /// IsVisible and collapse.
        /// </summary>
        private void TemperatureZoneTapped(object sender, System.EventArgs e)
        {
            TemperatureZoneBorder.Opacity = 1;
            TemperatureZoneBox.IsVisible = true;
            SSCCBorder.Opacity = 0;
            SSCCsBox.IsVisible = false;
        }
        private void SSCCTapped(object sender, System.EventArgs e)
        {
            TemperatureZoneBorder.Opacity = 0;
            TemperatureZoneBox.IsVisible = false;
            SSCCBorder.Opacity = 1;
            SSCCsBox.IsVisible = true;
        }
    }
}
