/*
 * Builds one claim-specification row in code rather than XAML: a two-column grid with an
 * upper-cased description on the left and a date-formatted value on the right, wrapped in a
 * ViewCell. Styles and converters are fetched by key through GetStaticResource, which checks the
 * page's resources before the application's.
 */
using Talteto.Shared.Pages;

using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    public partial class ClaimSummaryPage : BasePage
    {
        /// <summary>
        /// Builds the cell that shows one specification of the claim
        /// </summary>
        private ViewCell CreateSpecificationCell()
        {
            var grid = new Grid
            {
                Margin = new Thickness(8d, 0d, 8d, 16d)
            };
            // The Auto column fits the description, and the star column takes the remaining width,
            // so the value sits against the right edge.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1d, GridUnitType.Star) });

            var descriptionLabel = new Label
            {
                Margin = new Thickness(8d, 0d),
                Style = (Style)GetStaticResource("headings_field"),
                LineBreakMode = LineBreakMode.WordWrap,
                HorizontalOptions = LayoutOptions.Start
            };
            Grid.SetColumn(descriptionLabel, 0);
            // Bindings resolve against the cell's BindingContext, so each list item must expose
            // these property names.
            descriptionLabel.SetBinding(Label.TextProperty, new Binding("LongDescription",
                converter: (IValueConverter)GetStaticResource("TextToUpperCaseConverter")));
            grid.Children.Add(descriptionLabel);

            var valueLabel = new Label
            {
                Margin = new Thickness(8d, 0d),
                Style = (Style)GetStaticResource("field_value"),
                HorizontalTextAlignment = TextAlignment.End,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                LineBreakMode = LineBreakMode.WordWrap
            };
            Grid.SetColumn(valueLabel, 1);
            // The converter runs first, then "{0:d}" formats its result with the current culture's
            // short date pattern.
            valueLabel.SetBinding(Label.TextProperty, new Binding("SpecificationValue",
                converter: (IValueConverter)GetStaticResource("DateFormatConverter"),
                stringFormat: "{0:d}"));
            grid.Children.Add(valueLabel);

            return new ViewCell { View = grid };
        }

        /// <summary>
        /// Page entries win over application entries with the same key; a missing key throws here,
        /// when the cell is built.
        /// </summary>
        private object GetStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }

            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }
    }
}
