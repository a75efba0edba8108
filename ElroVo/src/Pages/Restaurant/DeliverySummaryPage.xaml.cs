/*
 * Code-behind that only loads this page's build-time compiled XAML.
 */
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DeliverySummaryPage
	{
		public DeliverySummaryPage()
		{
			InitializeComponent();
		}
	}
}
