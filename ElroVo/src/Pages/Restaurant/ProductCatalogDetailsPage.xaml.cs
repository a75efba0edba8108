using System;
using System.Threading.Tasks;
using FormsToolkit;
using Talteto.Shared.Pages;
using ElroVo.PageModels.Restaurant;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ProductCatalogDetailsPage : BasePage
	{
		public ProductCatalogDetailsPage()
		{
			InitializeComponent();
			BindableLayout.SetItemTemplate(OrderLogisticsList, new DataTemplate(() => new OrderRowTemplate { parentValues = new object[] { this } }.LoadDataTemplate()));
			BindableLayout.SetItemTemplate(DeliveryLogisticsList, new DataTemplate(LoadDataTemplate));

			_analyticsService.LogEvent("ProductCatalogDetailsPage");

			// One details page is open at a time, so the handler of an earlier page is dropped first.
			MessagingService.Current.Unsubscribe<Tuple<bool,bool>>("BasketStatusChanged");

			// Item1 picks animated versus instant change, and Item2 picks showing versus hiding.
			MessagingService.Current.Subscribe<Tuple<bool,bool>>("BasketStatusChanged", async (service, shouldShow) =>
			{
				if(shouldShow.Item1 == true)
				{
					//show basket pop out
					if(shouldShow.Item2 == true)
					{
						await Task.Delay(200);
						// The fade and slide run together, so with the delay the whole change
						// takes about 200 + 600 = 800 ms.
						await Task.WhenAll(ShopBackgroundColor.FadeTo(1, 300, Easing.CubicInOut), CartIcon.TranslateTo(0, 0, 600, Easing.CubicInOut));
					}
					//remove background and move popout button back
					else
					{
						await Task.Delay(200);
						await Task.WhenAll(ShopBackgroundColor.FadeTo(0, 300, Easing.CubicInOut), CartIcon.TranslateTo(100, 0, 600, Easing.CubicInOut));
					}
				}
				else
				{
					//show background and pop out button
					if(shouldShow.Item2 == true)
					{
						ShopBackgroundColor.Opacity = 1;
						CartIcon.TranslationX = 0;
					}
					//remove background and move popout button
					else
					{
						ShopBackgroundColor.Opacity = 0;
						// An offset of 100 matches the hidden position used by the animated
						// branch.
						CartIcon.TranslationX = 100;
					}
				}
				
			});
		}

		protected override bool OnBackButtonPressed()
		{
            (this.BindingContext as ProductCatalogDetailsPageModel).BackCommand.Execute(null);
            // Returning true stops the default back navigation.
            return true;
        }
	}
}
