/*
 * Gives the line detail page a template that builds change log items.
 */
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
	public partial class DistributionOrderLineDetailPage : BasePage
	{
		/// <summary>
		/// Each realized item gets a new TaltetoChangeLogItem instance from the factory.
		/// </summary>
		private static DataTemplate CreateChangeLogItemTemplate()
		{
			return new DataTemplate(() => new TaltetoChangeLogItem());
		}
	}
}
