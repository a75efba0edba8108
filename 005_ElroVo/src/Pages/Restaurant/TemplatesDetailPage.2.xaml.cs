	using Talteto.Models.Entities;
	using Talteto.Models.Entities.Carts;
	using Talteto.Shared;
	using Talteto.Shared.Dialogs;
	using Talteto.Shared.Helpers;
	using Talteto.Shared.Networking.Query;
	using Talteto.Shared.Pages;
	using Talteto.Shared.Resx;
	using ElroVo.Models;
	using ElroVo.ViewModels;
	using Xamarin.Forms;

	namespace ElroVo.Pages.Restaurant
	{
	    public partial class TemplatesDetailPage : BasePage
	    {
	    }
	}
