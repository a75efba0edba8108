/*
 * Builds the row template for a list of specification items on the claim summary page. Each cell
 * is a two-column grid with an upper-cased description on the left and its value aligned to the
 * right. Styles and the converter are looked up by key, first in the page's resources and then in
 * the application's.
 */
using Xamarin.Forms;
using Talteto.Shared.Pages;

namespace ElroVo.Pages.Restaurant
{
    public partial class ClaimSummaryPage : BasePage
    {
        private DataTemplate CreateSpecificationTemplate()
        {
            // The factory lambda runs each time the list creates a cell, so every row gets its own
            // grid and labels.
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    Margin = new Thickness(8, 0, 8, 8)
                };
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                // The auto column fits the description, and the star column takes the remaining
                // width, where long values wrap.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                var descriptionLabel = new Label
                {
                    Margin = new Thickness(8, 0),
                    Style = FindStaticResource("headings_field") as Style,
                    LineBreakMode = LineBreakMode.WordWrap,
                    HorizontalOptions = LayoutOptions.Start
                };
                // If a key is missing, the lookup returns null: the style falls back to the
                // default and the text binds without conversion.
                descriptionLabel.SetBinding(Label.TextProperty, new Binding("LongDescription", converter: FindStaticResource("TextToUpperCaseConverter") as IValueConverter));
                Grid.SetColumn(descriptionLabel, 0);
                grid.Children.Add(descriptionLabel);

                var valueLabel = new Label
                {
                    Margin = new Thickness(8, 0),
                    Style = FindStaticResource("field_value") as Style,
                    HorizontalTextAlignment = TextAlignment.End,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    LineBreakMode = LineBreakMode.WordWrap
                };
                valueLabel.SetBinding(Label.TextProperty, new Binding("SpecificationValue"));
                Grid.SetColumn(valueLabel, 1);
                grid.Children.Add(valueLabel);

                return new ViewCell { View = grid };
            });
        }

        private object FindStaticResource(string key)
        {
            // Page resources are checked first, so they override application entries that share
            // the same key.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
            {
                return appValue;
            }

            return null;
        }
    }
}
