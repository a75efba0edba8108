/*
 * Builds the Xamarin.Forms data templates for the counting list: product rows pass taps to the
 * page view model's SelectItemCommand, and group headers show an icon beside the group's Key.
 * Styles are looked up in the page's resources first, then in the application's.
 */
using System.Timers;
using System.Windows.Input;
using Talteto.Models.MIT;
using Talteto.Shared.Pages;
using Talteto.Shared.Styles;
using Talteto.Shared.ViewModels;
using ElroVo.Controls.Cells.MIT;
using ElroVo.ViewModels.MIT;
using MvvmHelpers;
using Plugin.SimpleAudioPlayer;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.MIT
{
	public partial class CountingListPage : BasePage
	{
		private DataTemplate CreateProductTemplate()
		{
			return new DataTemplate(() =>
			{
				var cell = new CountListProductViewCell();
				var tapGesture = new TapGestureRecognizer();
				// The command is bound with Page as the source, because the cell's own
				// BindingContext is the product and not the view model.
				tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.SelectItemCommand", source: Page));
				// A "." Binding passes the cell's own BindingContext, the tapped product, as
				// the parameter.
				tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
				cell.GestureRecognizers.Add(tapGesture);
				return cell;
			});
		}

		private DataTemplate CreateGroupHeaderTemplate()
		{
			return new DataTemplate(() =>
			{
				var grid = new Grid();
				var stack = new StackLayout
				{
					HorizontalOptions = LayoutOptions.Center,
					Orientation = StackOrientation.Horizontal,
					Spacing = 4d
				};

				var iconLabel = new Label
				{
					VerticalTextAlignment = TextAlignment.Center,
					Style = FindStyle("label_icon"),
					Text = "\uE949"
				};
				stack.Children.Add(iconLabel);

				var headingLabel = new Label
				{
					VerticalTextAlignment = TextAlignment.Center,
					Style = FindStyle("list_heading")
				};
				// The header's BindingContext is the group, so Key gives its heading text.
				headingLabel.SetBinding(Label.TextProperty, new Binding("Key"));
				stack.Children.Add(headingLabel);

				grid.Children.Add(stack);
				return grid;
			});
		}

		private Style FindStyle(string key)
		{
			// Page resources win. Otherwise the application dictionary is indexed directly, which
			// throws if the key is missing there too.
			if (Resources != null && Resources.TryGetValue(key, out var value))
			{
				return (Style)value;
			}
			return (Style)Application.Current.Resources[key];
		}
	}
}
