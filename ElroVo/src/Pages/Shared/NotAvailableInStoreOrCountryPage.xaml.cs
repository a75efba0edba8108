/*
 * Loads the page from its XAML, then logs one analytics event per construction.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Shared {
	public partial class NotAvailableInStoreOrCountryPage : Talteto.Shared.Pages.BasePage {
		public NotAvailableInStoreOrCountryPage() {
			InitializeComponent();
			// Runs after InitializeComponent, so no event is logged if loading the XAML throws.
			_analyticsService.LogEvent("NotAvailableInStoreOrCountryPage");
		}
	}
}
