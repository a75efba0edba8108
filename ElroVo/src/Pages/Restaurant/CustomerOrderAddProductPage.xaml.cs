/*
 * Builds the customer order add-product page from its XAML layout, then logs an analytics event
 * named after the page.
 */
using Talteto.Shared;
using Talteto.Shared.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Talteto.Shared.i18n;
using Talteto.Models;
using Talteto.Shared.Services;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml.Internals;
using Talteto.Shared.Controls;
using ElroVo.Controls;
using FFImageLoading.Forms;
using Xamarin.Forms.PancakeView;

namespace ElroVo.Pages.Restaurant
{
	public partial class CustomerOrderAddProductPage
	{
		public CustomerOrderAddProductPage() : base()
		{
			InitializeComponent();

			// Runs after InitializeComponent, so the event is logged only if the layout loaded
			// without throwing.
			_analyticsService.LogEvent("CustomerOrderAddProductPage");
		}
	}
}
