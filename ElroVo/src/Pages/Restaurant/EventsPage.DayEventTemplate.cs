/*
 * Builds the row template for a list of day events, in code rather than XAML. Each row is a
 * two-column grid: the event time on the left, and on the right a bordered card with the
 * capitalized short description and a thin strip colored by event type. Tapping a row runs the
 * page view model's SelectDayEventCommand with the tapped item as the parameter. Styles, colors
 * and converters come through GetResource, which checks the page's own resources before the
 * application's.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class EventsPage : Talteto.Shared.Pages.BasePage
    {
        private DataTemplate CreateDayEventTemplate()
        {
            // The factory runs once for each row that is created, so every row gets its own
            // controls. Bindings without an explicit source resolve against that row's item.
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    Padding = new Thickness(16, 16, 16, 0),
                    ColumnSpacing = 8
                };

                var tap = new TapGestureRecognizer();
                // The source is this page, so the path goes through the page's BindingContext
                // rather than the row item. The "." binding below then passes the tapped item
                // itself as the command parameter.
                tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.SelectDayEventCommand", source: this));
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                grid.GestureRecognizers.Add(tap);

                // The fixed 76-unit column holds the time, and the star column gives the card all
                // the remaining width.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(76) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var timeLabel = new Label
                {
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Start,
                    HorizontalOptions = LayoutOptions.Center,
                    Style = (Style)GetResource("state_timeline_time")
                };
                // EventDate is shown through the shared DateFormatConverter, with "t" passed as
                // the converter parameter.
                timeLabel.SetBinding(Label.TextProperty, new Binding("EventDate", converter: (IValueConverter)GetResource("DateFormatConverter"), converterParameter: "t"));
                grid.Children.Add(timeLabel);

                var frame = new Xamarin.Forms.PancakeView.PancakeView
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    BorderColor = (Color)GetResource("cool_gray"),
                    BorderThickness = 1f,
                    CornerRadius = new CornerRadius(4)
                };
                Grid.SetColumn(frame, 1);

                var content = new Grid();
                content.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                // The second row is a fixed 4-unit band along the card's bottom edge, reserved for
                // the type strip.
                content.RowDefinitions.Add(new RowDefinition { Height = new GridLength(4) });

                var descriptionStack = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(16, 8)
                };
                Grid.SetRow(descriptionStack, 0);

                var descriptionLabel = new Label
                {
                    LineBreakMode = LineBreakMode.TailTruncation,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalTextAlignment = TextAlignment.Center,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Style = (Style)GetResource("body_dark"),
                    TextColor = (Color)GetResource("navy")
                };
                // The label truncates long descriptions at the tail, so each row keeps a single
                // line.
                descriptionLabel.SetBinding(Label.TextProperty, new Binding("ShortDescription", converter: (IValueConverter)GetResource("FirstCharToUpperConverter")));
                descriptionStack.Children.Add(descriptionLabel);
                content.Children.Add(descriptionStack);

                var typeStrip = new BoxView();
                Grid.SetRow(typeStrip, 1);
                // The strip's color comes from the item's Type through EventColorConverter.
                typeStrip.SetBinding(VisualElement.BackgroundColorProperty, new Binding("Type", converter: (IValueConverter)GetResource("EventColorConverter")));
                content.Children.Add(typeStrip);

                frame.Content = content;
                grid.Children.Add(frame);

                return grid;
            });
        }

        /// <summary>
        /// Page-level resources take priority. When the page has no dictionary, or its dictionary
        /// lacks the key, the lookup falls back to Application.Current.Resources.
        /// </summary>
        private object GetResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
