/*
 * Builds, in code, the cells and items that the claim-reading page shows. One cell pairs an
 * upper-cased description with a formatted specification value. Another repeats the specifications
 * through a template selector above a thin separator, and a change-log item is set up for status
 * history. Styles, converters and colors come from a helper that checks the page's resources
 * before the application's.
 */
using Talteto.Shared.Pages;
using ElroVo.Controls;
using ElroVo.ViewModels.Claims;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
	public partial class ReadClaimPage : BasePage
	{
		/// <summary>
		/// Returns the page's entry for the key, then the application's, and null when neither has
		/// it.
		/// </summary>
		object GetStaticResource(string key)
		{
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return value;
			if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
				return value;
			return null;
		}

		object CreateClaimSpecificationCell()
		{
			var grid = new Grid
			{
				Margin = new Thickness(8, 0, 8, 8),
				ColumnDefinitions = new ColumnDefinitionCollection
				{
					new ColumnDefinition { Width = GridLength.Auto },
					new ColumnDefinition { Width = GridLength.Star }
				}
			};

			var descriptionLabel = new Label
			{
				Margin = new Thickness(8, 0),
				Style = (Style)GetStaticResource("headings_field"),
				LineBreakMode = LineBreakMode.WordWrap,
				HorizontalOptions = LayoutOptions.Start
			};
			Grid.SetColumn(descriptionLabel, 0);
			// Both bindings resolve against the cell's binding context, so each row shows one
			// specification item.
			descriptionLabel.SetBinding(Label.TextProperty, new Binding("LongDescription",
				converter: (IValueConverter)GetStaticResource("TextToUpperCaseConverter")));
			grid.Children.Add(descriptionLabel);

			var valueLabel = new Label
			{
				Margin = new Thickness(8, 0),
				Style = (Style)GetStaticResource("field_value"),
				HorizontalTextAlignment = TextAlignment.End,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				LineBreakMode = LineBreakMode.WordWrap
			};
			Grid.SetColumn(valueLabel, 1);
			// The converter runs first, then "{0:d}" formats the converted value with the current
			// culture's short date pattern.
			valueLabel.SetBinding(Label.TextProperty, new Binding("SpecificationValue",
				converter: (IValueConverter)GetStaticResource("DateFormatConverter"),
				stringFormat: "{0:d}"));
			grid.Children.Add(valueLabel);

			return new ViewCell { View = grid };
		}

		object CreateClaimSummaryCell()
		{
			var stack = new StackLayout();

			var repeater = new Repeater
			{
				ItemTemplateSelector = (DataTemplateSelector)GetStaticResource("ClaimSummaryTemplateSelector")
			};
			// The selector picks a template for each item in ClaimSpecifications.
			repeater.SetBinding(Repeater.ItemsSourceProperty, new Binding("ClaimSpecifications"));
			stack.Children.Add(repeater);

			var separator = new BoxView
			{
				BackgroundColor = (Color)GetStaticResource("cool_gray_30"),
				Margin = new Thickness(8, 20),
				HeightRequest = 1
			};
			stack.Children.Add(separator);

			return new ViewCell { View = stack };
		}

		object CreateStatusChangeLogItem()
		{
			var changeLogItem = new TaltetoLookupChangeLogItem();
			// These values are fixed, so every item made here targets the same lookup section.
			changeLogItem.SetValue(TaltetoLookupChangeLogItem.SubTypeProperty, "CUSTCLAIM");
			changeLogItem.SetValue(TaltetoLookupChangeLogItem.SectionKeyProperty, "OBJECTSTATE");
			return changeLogItem;
		}
	}
}
