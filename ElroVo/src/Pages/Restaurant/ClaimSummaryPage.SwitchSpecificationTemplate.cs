/*
 * Builds the row template for a list of yes/no specifications on the claim summary page. Each row
 * is a two-column grid: an uppercased description on the left and a translated yes/no answer on
 * the right. The answer text comes from data triggers that compare the row's SpecificationValue
 * with fixed spellings. Styles and the converter are looked up by key, first in the page's
 * resources and then in the application's.
 */
using Talteto.Shared;
using Talteto.Shared.Helpers;
using Talteto.Shared.i18n;
using Talteto.Shared.Pages;
using ElroVo.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ClaimSummaryPage : BasePage
	{
		private DataTemplate CreateSwitchSpecificationTemplate()
		{
			// The factory runs for each cell the list creates, so every row gets its own grid,
			// labels and triggers.
			return new DataTemplate(() =>
			{
				var grid = new Grid
				{
					Margin = new Thickness(8, 0, 8, 8),
					ColumnDefinitions =
					{
						new ColumnDefinition { Width = GridLength.Auto },
						new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
					}
				};

				var descriptionLabel = new Label
				{
					Margin = new Thickness(8, 0),
					Style = (Style)LookupResource("headings_field"),
					LineBreakMode = LineBreakMode.WordWrap,
					HorizontalOptions = LayoutOptions.Start
				};
				Grid.SetColumn(descriptionLabel, 0);
				descriptionLabel.SetBinding(Label.TextProperty,
					new Binding("LongDescription", converter: (IValueConverter)LookupResource("TextToUpperCaseConverter")));
				grid.Children.Add(descriptionLabel);

				var valueLabel = new Label
				{
					Margin = new Thickness(8, 0),
					Style = (Style)LookupResource("field_value"),
					HorizontalTextAlignment = TextAlignment.End,
					HorizontalOptions = LayoutOptions.EndAndExpand,
					LineBreakMode = LineBreakMode.WordWrap
				};
				Grid.SetColumn(valueLabel, 1);
				// The value label has no Text binding, so its text comes only from these triggers.
				// For example, "True" shows the yes label, while any other value, such as "yes" or
				// "1", leaves the label blank.
				valueLabel.Triggers.Add(CreateSpecificationTrigger("true", "generic.info.yes.label"));
				valueLabel.Triggers.Add(CreateSpecificationTrigger("false", "generic.info.no.label"));
				valueLabel.Triggers.Add(CreateSpecificationTrigger("True", "generic.info.yes.label"));
				valueLabel.Triggers.Add(CreateSpecificationTrigger("False", "generic.info.no.label"));
				grid.Children.Add(valueLabel);

				return new ViewCell { View = grid };
			});
		}

		private static DataTrigger CreateSpecificationTrigger(string value, string translationKey)
		{
			var trigger = new DataTrigger(typeof(Label))
			{
				Binding = new Binding("SpecificationValue"),
				Value = value
			};
			// The translation is resolved once here, and the setter keeps that resulting text as a
			// fixed value.
			trigger.Setters.Add(new Setter
			{
				Property = Label.TextProperty,
				Value = ((IMarkupExtension)new TranslateExtension { Text = translationKey }).ProvideValue(null)
			});
			return trigger;
		}

		private object LookupResource(string key)
		{
			// Page resources are checked first, so a page key overrides an application key with
			// the same name. The method returns null when neither has the key.
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return value;
			if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
				return value;
			return null;
		}
	}
}
