/*
 * Code-behind for a XAML-defined page whose constructor only loads its compiled markup.
 */
using Talteto.Shared.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TemplatesPage : BasePage
    {
		public TemplatesPage ()
		{
			// Named XAML elements stay null until this call builds them.
			InitializeComponent ();
		}
	}
}
