/*
 * Defines a page class with compiled XAML, deriving from BasePage, whose constructor only loads
 * its markup.
 */
using ElroVo.ViewModels;
using Talteto.Shared.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CustomerOrderDetailPage : BasePage
	{
		public CustomerOrderDetailPage ()
		{
			// Builds the controls declared in this page's XAML; they do not exist before this
			// call.
			InitializeComponent ();
		}
	}
}
