	using Talteto.Shared;
	using Talteto.Shared.Helpers;
	using Talteto.Shared.Pages;
	using ElroVo.ViewModels;
	using Xamarin.Forms;

	namespace ElroVo.Pages.Restaurant
	{
	    public partial class TemplatesDetailPage : BasePage
	    {
	    }
	}
