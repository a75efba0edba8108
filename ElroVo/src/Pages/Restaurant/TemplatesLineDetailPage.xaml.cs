/*
 * Builds the page from its XAML, then assigns an item template in code to one of its bindable
 * layouts.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    public partial class TemplatesLineDetailPage : Talteto.Shared.Pages.BasePage
	{
		public TemplatesLineDetailPage ()
		{
			InitializeComponent ();
			// Must follow InitializeComponent, which assigns the XAML-named DeliveryLogisticsList
			// field.
			BindableLayout.SetItemTemplate(DeliveryLogisticsList, CreateLineTemplate());
		}
	}
}
