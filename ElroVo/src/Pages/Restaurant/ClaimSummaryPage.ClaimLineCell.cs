/*
 * Builds the row view for one claim line: a two-column grid with the line's description on the
 * left and the claim's delivery date and key on the right. The description binds to the row's own
 * binding context. The delivery fields bind through the page itself, so every row shows the same
 * claim-level delivery data. GetResource resolves styles and converters, checking page resources
 * before application resources.
 */
using Talteto.Models;
using Talteto.Models.Enums;
using Talteto.Shared.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    public partial class ClaimSummaryPage : BasePage
    {
        private object CreateClaimLineCell()
        {
            // Margin is left 8, top 0, right 8, bottom 8.
            var grid = new Grid { Margin = new Thickness(8, 0, 8, 8) };
            // The first column sizes to the description, and the star column gives the delivery
            // stack all remaining width.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var descriptionLabel = new Label
            {
                Margin = new Thickness(8, 0),
                Style = (Style)GetResource("headings_field"),
                LineBreakMode = LineBreakMode.TailTruncation,
                HorizontalOptions = LayoutOptions.Start
            };
            Grid.SetColumn(descriptionLabel, 0);
            // With no source set, this path resolves against the cell's binding context, which is
            // the item the row represents.
            descriptionLabel.SetBinding(Label.TextProperty, new Binding("LongDescription",
                converter: (IValueConverter)GetResource("TextToUpperCaseConverter")));
            grid.Children.Add(descriptionLabel);

            var deliveryStack = new StackLayout
            {
                Margin = new Thickness(8, 0),
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            Grid.SetColumn(deliveryStack, 1);

            var deliveryDateLabel = new Label
            {
                Style = (Style)GetResource("field_value"),
                HorizontalTextAlignment = TextAlignment.End,
                LineBreakMode = LineBreakMode.TailTruncation
            };
            // Setting source to the page makes the path start at the page rather than the row
            // item, so the date comes from the page's Claim. The string "d" is handed to the
            // converter as its parameter.
            deliveryDateLabel.SetBinding(Label.TextProperty, new Binding("BindingContext.Claim.DeliveryDate",
                converter: (IValueConverter)GetResource("DateFormatConverter"),
                converterParameter: "d",
                source: this));
            deliveryStack.Children.Add(deliveryDateLabel);

            var separatorLabel = new Label
            {
                Style = (Style)GetResource("field_value"),
                HorizontalTextAlignment = TextAlignment.End,
                LineBreakMode = LineBreakMode.TailTruncation,
                Text = "-",
                Margin = new Thickness(4, 0)
            };
            deliveryStack.Children.Add(separatorLabel);

            var deliveryKeyLabel = new Label
            {
                Style = (Style)GetResource("field_value"),
                HorizontalTextAlignment = TextAlignment.End,
                LineBreakMode = LineBreakMode.TailTruncation
            };
            // For example, a DeliveryKey of 1234 is shown as "#1234".
            deliveryKeyLabel.SetBinding(Label.TextProperty, new Binding("BindingContext.Claim.DeliveryKey",
                stringFormat: "#{0}",
                source: this));
            deliveryStack.Children.Add(deliveryKeyLabel);

            grid.Children.Add(deliveryStack);

            return new ViewCell { View = grid };
        }

        private object GetResource(string key)
        {
            // Page resources are checked first, so a key defined on the page takes precedence over
            // the same key at application level.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
