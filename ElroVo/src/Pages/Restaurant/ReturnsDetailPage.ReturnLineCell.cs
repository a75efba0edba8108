/*
 * Builds, in code, the list cell that shows one return line. The cell is a two-column grid. The
 * product's short and long descriptions sit on the left, and a pill with the quantity and unit
 * sits on the right. The grid is wrapped in a styled container with outer padding. Every style is
 * found by key through LookupStyle, which checks the page's resources and then the application's.
 */
using System;
using Talteto.Shared.Pages;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Diagnostics;

namespace ElroVo.Pages.Restaurant
{
	public partial class ReturnsDetailPage : BasePage
	{
		/// <summary>
		/// Bindings are relative paths, so each row resolves them against its own item's
		/// BindingContext.
		/// </summary>
		private ViewCell CreateReturnLineCell()
		{
			var shortDescriptionLabel = new Label
			{
				Style = LookupStyle("list_heading"),
				LineBreakMode = LineBreakMode.TailTruncation
			};
			shortDescriptionLabel.SetBinding(Label.TextProperty, "PromoReturnProduct.ShortDescr");

			// The negative top margin pulls the subtitle 4 units up, tight under the heading.
			var longDescriptionLabel = new Label
			{
				Margin = new Thickness(0, -4, 0, 0),
				Style = LookupStyle("headings_subtitle_small_gray"),
				LineBreakMode = LineBreakMode.TailTruncation
			};
			longDescriptionLabel.SetBinding(Label.TextProperty, "PromoReturnProduct.LongDescr");

			var descriptionStack = new StackLayout
			{
				Margin = new Thickness(8, 0, 0, 0)
			};
			// Column 0 is the star column, so the descriptions take whatever width the pill leaves
			// and truncate at the tail.
			Grid.SetColumn(descriptionStack, 0);
			descriptionStack.Children.Add(shortDescriptionLabel);
			descriptionStack.Children.Add(longDescriptionLabel);

			var quantitySpan = new Span
			{
				Style = LookupStyle("state_pill_line_main_span")
			};
			quantitySpan.SetBinding(Span.TextProperty, "QtyOrd");

			var unitSpan = new Span
			{
				Style = LookupStyle("state_pill_line_sub_span")
			};
			unitSpan.SetBinding(Span.TextProperty, "QtyUOMKey");

			var quantityText = new FormattedString();
			quantityText.Spans.Add(quantitySpan);
			// A literal space span separates quantity from unit, so 3 and KG render as "3 KG".
			quantityText.Spans.Add(new Span { Text = " " });
			quantityText.Spans.Add(unitSpan);

			var quantityLabel = new Label
			{
				Style = LookupStyle("state_pill_label"),
				FormattedText = quantityText
			};

			var quantityPill = new PancakeView
			{
				HorizontalOptions = LayoutOptions.Center,
				Style = LookupStyle("state_pill_line"),
				Content = quantityLabel
			};
			Grid.SetColumn(quantityPill, 1);

			var contentGrid = new Grid
			{
				ColumnDefinitions = (ColumnDefinitionCollection)new ColumnDefinitionCollectionTypeConverter().ConvertFromInvariantString("*, Auto")
			};
			contentGrid.Children.Add(descriptionStack);
			contentGrid.Children.Add(quantityPill);

			var container = new PancakeView
			{
				Style = LookupStyle("list_container"),
				Content = contentGrid
			};

			var rootGrid = new Grid
			{
				Padding = new Thickness(12, 4)
			};
			rootGrid.Children.Add(container);

			return new ViewCell
			{
				View = rootGrid
			};
		}

		/// <summary>
		/// Page resources take precedence over application ones. A missing key or a non-Style value
		/// yields null rather than an exception.
		/// </summary>
		private Style LookupStyle(string key)
		{
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return value as Style;
			if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
				return value as Style;
			return null;
		}
	}
}
