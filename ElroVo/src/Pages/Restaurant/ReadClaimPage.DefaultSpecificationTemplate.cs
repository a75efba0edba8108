/*
 * Builds the row template for a list of specifications: a heading column with the upper-cased long
 * description and a value column with the specification value. The styles and converter come from
 * FindStaticResource, which checks the page's resources and then the application's resources.
 */
using FreshMvvm;
using global::Xamarin.Forms;
using global::Xamarin.Forms.Xaml;
using Talteto.Models;
using Talteto.Shared.Pages;
using Talteto.Shared.Services;

namespace ElroVo.Pages.Restaurant
{
    [XamlFilePath("Pages/Restaurant/ReadClaimPage.xaml")]
    public partial class ReadClaimPage : BasePage
    {
        private DataTemplate CreateSpecificationTemplate()
        {
            // The factory runs for each row created, so every row gets its own grid and labels.
            return new DataTemplate(() =>
            {
                // The Auto column fits the heading, and the Star column gives the value the
                // remaining width.
                var grid = new Grid
                {
                    Margin = new Thickness(8, 0, 8, 8),
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Star }
                    }
                };

                var headingLabel = new Label
                {
                    Margin = new Thickness(8, 0),
                    Style = FindStaticResource("headings_field") as Style,
                    LineBreakMode = LineBreakMode.WordWrap,
                    HorizontalOptions = LayoutOptions.Start
                };
                Grid.SetColumn(headingLabel, 0);
                // If the converter key is not found, the cast yields null and the description is
                // shown without conversion.
                headingLabel.SetBinding(Label.TextProperty, new Binding("LongDescription", converter: FindStaticResource("TextToUpperCaseConverter") as IValueConverter));
                grid.Children.Add(headingLabel);

                var valueLabel = new Label
                {
                    Margin = new Thickness(8, 0),
                    Style = FindStaticResource("field_value") as Style,
                    HorizontalTextAlignment = TextAlignment.End,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    LineBreakMode = LineBreakMode.WordWrap
                };
                Grid.SetColumn(valueLabel, 1);
                valueLabel.SetBinding(Label.TextProperty, new Binding("SpecificationValue"));
                grid.Children.Add(valueLabel);

                // Wrapping the grid in a ViewCell makes the template produce a cell rather than a
                // bare view.
                return new ViewCell { View = grid };
            });
        }

        private object FindStaticResource(string key)
        {
            // A key in the page's own dictionary takes precedence over the same key in the
            // application.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }

            // Callers cast with as, so a missing key leaves their style or converter null.
            return null;
        }
    }
}
