/*
 * Builds the row template for a list of delivery order groups. Each row is a 58-high, two-column
 * grid that shows a lookup label for the group key, a trailing icon and a full-width bottom
 * separator. Tapping a row runs the page's OpenDeliveryCommand with that row's item. Styles and
 * colours come from GetStaticResource, which checks page resources before application resources.
 */
using ElroVo.Controls;
using Talteto.Models.Restaurant.Deliveries;
using Talteto.Shared.Helpers;
using Talteto.Shared.Pages;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeliveryGroupPage : BasePage
    {
        private DataTemplate CreateDeliveryGroupTemplate()
        {
            // The factory runs once for each row the list creates, so every row gets its own grid,
            // gesture and labels.
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    HeightRequest = 58,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = GridLength.Auto }
                    }
                };

                var tap = new TapGestureRecognizer();
                // The source is the page, not the row, because the row's BindingContext is the
                // item itself, so the command must be reached through the page's BindingContext.
                tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.OpenDeliveryCommand", source: this));
                // The path "." passes the whole bound DeliveryOrderGroup as the command parameter.
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                grid.GestureRecognizers.Add(tap);

                var groupLabel = new TaltetoLookupLabel
                {
                    Margin = new Thickness(8, 0),
                    VerticalTextAlignment = TextAlignment.Center,
                    Style = (Style)GetStaticResource("list_heading"),
                    HorizontalTextAlignment = TextAlignment.Start,
                    LineBreakMode = LineBreakMode.TailTruncation
                };
                // The section key is the same for every row, while the Key below changes with each
                // row's item.
                groupLabel.SetValue(TaltetoLookupLabel.SectionKeyProperty, "CUSTORDGRP");
                groupLabel.SetBinding(TaltetoLookupLabel.KeyProperty, nameof(DeliveryOrderGroup.CustomerOrderGroupKey));
                grid.Children.Add(groupLabel);

                var iconLabel = new Label
                {
                    Margin = new Thickness(24, 0, 0, 0),
                    Text = "\uE91B",
                    Style = (Style)GetStaticResource("label_icon"),
                    FontSize = 10,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.End,
                    HorizontalOptions = LayoutOptions.EndAndExpand
                };
                Grid.SetColumn(iconLabel, 1);
                grid.Children.Add(iconLabel);

                var separator = new BoxView
                {
                    HeightRequest = 1,
                    Margin = new Thickness(0),
                    BackgroundColor = (Color)GetStaticResource("cool_gray_50"),
                    VerticalOptions = LayoutOptions.EndAndExpand
                };
                // Spanning both columns and using EndAndExpand puts the line across the full width
                // at the bottom of the row.
                Grid.SetColumnSpan(separator, 2);
                grid.Children.Add(separator);

                return grid;
            });
        }

        private object GetStaticResource(string key)
        {
            // Page entries win over application entries with the same key; a key found in neither
            // makes the application dictionary indexer throw.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
