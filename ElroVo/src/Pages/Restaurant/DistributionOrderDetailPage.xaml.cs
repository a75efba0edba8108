/*
 * Sets up a grouped list view's item and header templates, logs an analytics event when the page
 * is created, and sends the hardware back button to the page model's back command.
 */
using ElroVo.PageModels.Restaurant;
using Talteto.Shared.Pages;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DistributionOrderDetailPage : BasePage
	{
		public DistributionOrderDetailPage()
		{
			InitializeComponent();
			// Xamarin.Forms calls this loader to build each item view.
			OrderLinesView.ItemTemplate = new DataTemplate(new de().LoadDataTemplate);
			OrderLinesView.GroupHeaderTemplate = CreateGroupHeaderTemplate();
			_analyticsService.LogEvent(nameof(DistributionOrderDetailPage));
		}

		protected override bool OnBackButtonPressed()
		{
			MainThread.BeginInvokeOnMainThread(() =>
			{
				(BindingContext as DistributionOrderDetailPageModel).BackCommand.Execute(null);

			});
			// Returning true stops the default back navigation, so the page model's command
			// decides what happens.
			return true;
		}
	}
}
