/*
 * Builds the row template for a list of specification entries: a two-column grid wrapped in a
 * ViewCell, with an upper-cased heading on the left and a value on the right. Styles and the
 * converter come from application resources through FindResource. The value label gets yes or no
 * text from data triggers built by CreateTextTrigger.
 */
using Talteto.Shared.i18n;
using Talteto.Shared.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    public partial class ReadClaimPage : BasePage
    {
        private sealed class SpecificationTemplate
        {
            internal object LoadDataTemplate()
            {
                // The Auto first column sizes to the heading, and the Star column takes the
                // remaining width for the value.
                var grid = new Grid
                {
                    Margin = new Thickness(8d, 0d, 8d, 8d),
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Star }
                    }
                };

                var headingLabel = new Label
                {
                    Margin = new Thickness(8d, 0d),
                    Style = (Style)FindResource("headings_field"),
                    LineBreakMode = LineBreakMode.WordWrap,
                    HorizontalOptions = LayoutOptions.Start
                };
                Grid.SetColumn(headingLabel, 0);
                // The converter upper-cases LongDescription before it is shown.
                headingLabel.SetBinding(Label.TextProperty, new Binding("LongDescription", converter: (IValueConverter)FindResource("TextToUpperCaseConverter")));
                grid.Children.Add(headingLabel);

                var valueLabel = new Label
                {
                    Margin = new Thickness(8d, 0d),
                    Style = (Style)FindResource("field_value"),
                    HorizontalTextAlignment = TextAlignment.End,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    LineBreakMode = LineBreakMode.WordWrap
                };
                Grid.SetColumn(valueLabel, 1);
                // Both lowercase and capitalized spellings are registered, so either form of
                // SpecificationValue maps to the same translated yes or no text.
                valueLabel.Triggers.Add(CreateTextTrigger("true", "generic.alert.yes.label"));
                valueLabel.Triggers.Add(CreateTextTrigger("false", "generic.alert.no.label"));
                valueLabel.Triggers.Add(CreateTextTrigger("True", "generic.alert.yes.label"));
                valueLabel.Triggers.Add(CreateTextTrigger("False", "generic.alert.no.label"));
                grid.Children.Add(valueLabel);

                return new ViewCell { View = grid };
            }

            /// <summary>
            /// Makes a trigger that sets the label text to the translation of textKey while the
            /// bound SpecificationValue equals value.
            /// </summary>
            private static DataTrigger CreateTextTrigger(string value, string textKey)
            {
                var trigger = new DataTrigger(typeof(Label))
                {
                    Binding = new Binding("SpecificationValue"),
                    Value = value
                };
                trigger.Setters.Add(new Setter
                {
                    Property = Label.TextProperty,
                    Value = ((IMarkupExtension)new TranslateExtension { Text = textKey }).ProvideValue(null)
                });
                return trigger;
            }

            /// <summary>
            /// Returns null when Application.Current or its Resources is null, or when the key is
            /// absent.
            /// </summary>
            private static object FindResource(string key)
            {
                object value = null;
                Application.Current?.Resources?.TryGetValue(key, out value);
                return value;
            }
        }
    }
}
