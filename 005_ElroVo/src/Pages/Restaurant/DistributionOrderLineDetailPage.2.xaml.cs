using System.CodeDom.Compiler;
using Talteto.Backend;
using Talteto.Models;
using Talteto.Shared;
using Talteto.Shared.Controls;
using Talteto.Shared.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Diagnostics;
namespace ElroVo.Pages.Restaurant
{
	[XamlFilePath("Pages/Restaurant/DistributionOrderLineDetailPage.xaml")]
	public partial class DistributionOrderLineDetailPage : BasePage
	{
		[GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		private BasePage orderLineDetailPage;

		private void __InitComponentRuntime()
		{
			global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(DistributionOrderLineDetailPage));
			orderLineDetailPage = this.FindByName<BasePage>("orderLineDetailPage");
		}

		private static DataTemplate CreateChangeLogItemTemplate()
		{
			return new DataTemplate(() => new TaltetoChangeLogItem());
		}
	}
}
