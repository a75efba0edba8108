/*
 * Builds a header cell for grouped check-list rows: a gray padded grid holds a vertically centered
 * stack with two labels. Both labels bind to the row context's Key through the same converter,
 * with different parameters. The second label is shown only while the page's binding context
 * reports WithPalletBarcodes.
 */
using System.Windows.Input;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ElroVo.Controls;

namespace ElroVo.Pages.Restaurant.DeliveryCheck
{
	public partial class DeliveryCheckPage : Talteto.Shared.Pages.BasePage
	{

		// Group header of the check list: one row per temperature zone group.
		ViewCell CreateTemperatureGroupHeaderCell()
		{
			var cell = new ViewCell { Height = 70 };

			var grid = new Grid
			{
				Padding = new Thickness(0, 8, 0, 4),
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = (Color)FindResource("cool_gray_30")
			};

			var stack = new StackLayout { VerticalOptions = LayoutOptions.Center };

			var lookupLabel = new TaltetoLookupLabel();
			// Converter parameter "1" gives the lookup label its key, which is resolved within the
			// TEMPERATUREGROUP section; parameter "0" below yields the plain label's text.
			lookupLabel.SetBinding(TaltetoLookupLabel.KeyProperty,
				new Binding("Key",
					converter: (IValueConverter)FindResource("TemperatureZoneGroupKeyToString"),
					converterParameter: "1"));
			lookupLabel.SetValue(TaltetoLookupLabel.SectionKeyProperty, "TEMPERATUREGROUP");
			lookupLabel.HorizontalOptions = LayoutOptions.Center;
			lookupLabel.VerticalOptions = LayoutOptions.Center;
			lookupLabel.HorizontalTextAlignment = TextAlignment.Center;
			lookupLabel.VerticalTextAlignment = TextAlignment.Center;
			// Values set directly above take precedence over any the style also sets.
			lookupLabel.Style = (Style)FindResource("headings_h2");
			stack.Children.Add(lookupLabel);

			var groupLabel = new Label();
			groupLabel.SetBinding(Label.TextProperty,
				new Binding("Key",
					converter: (IValueConverter)FindResource("TemperatureZoneGroupKeyToString"),
					converterParameter: "0"));
			groupLabel.HorizontalOptions = LayoutOptions.Center;
			// The binding source is deliveryCheckPage, not the cell's own context, so visibility
			// follows the page rather than the group row.
			groupLabel.SetBinding(VisualElement.IsVisibleProperty,
				new Binding("BindingContext.WithPalletBarcodes", source: deliveryCheckPage));
			stack.Children.Add(groupLabel);

			grid.Children.Add(stack);
			cell.View = grid;
			return cell;
		}
	}
}
