/*
 * Builds the row template used for group headers in the orders and deliveries list: a 24-unit-high
 * grid with a timeline circle in a fixed 68-unit column and an upper-cased, tail-truncated heading
 * in the remaining width. Colours, style and converter come from FindStaticResource, which checks
 * page resources before application resources.
 */
using FFImageLoading.Forms;
using Talteto.Backend;
using Talteto.Shared;
using Talteto.Shared.Extensions;
using Talteto.Shared.Pages;
using ElroVo.PageModels.Restaurant;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant {
  public partial class OrdersDeliveriesPage : BasePage {

    private DataTemplate CreateGroupHeaderTemplate() {
      // The factory runs once for each header the list creates, so every header gets its own grid,
      // image and label.
      return new DataTemplate(() => {
        var grid = new Grid {
          HeightRequest = 24,
          RowSpacing = 0,
          BackgroundColor = (Color)FindStaticResource("cool_gray_20"),
          ColumnDefinitions = {
            new ColumnDefinition { Width = new GridLength(68) },
            new ColumnDefinition { Width = GridLength.Star }
          }
        };

        var circle = new CachedImage {
          Source = ImageSource.FromFile("timeline_circle.png"),
          Margin = new Thickness(4, 0, 0, 0),
          HorizontalOptions = LayoutOptions.Center,
          VerticalOptions = LayoutOptions.Center,
          WidthRequest = 20,
          HeightRequest = 20
        };
        Grid.SetColumn(circle, 0);
        grid.Children.Add(circle);

        var groupHeader = new Label {
          StyleId = "GroupHeader",
          VerticalTextAlignment = TextAlignment.Center,
          VerticalOptions = LayoutOptions.Center,
          TextColor = (Color)FindStaticResource("wiseblue"),
          Margin = new Thickness(0, 0, 24, 0),
          Style = (Style)FindStaticResource("headings_h3"),
          LineBreakMode = LineBreakMode.TailTruncation
        };
        // Text comes from the group's Key, upper-cased by the converter.
        groupHeader.SetBinding(Label.TextProperty,
          new Binding("Key", converter: (IValueConverter)FindStaticResource("TextToUpperCaseConverter")));
        Grid.SetColumn(groupHeader, 1);
        grid.Children.Add(groupHeader);

        return grid;
      });
    }

    /// <summary>
    /// Searches page resources first, then application resources, so a page-level key overrides an
    /// application one. Returns null when neither holds the key.
    /// </summary>
    private object FindStaticResource(string key) {
      if (Resources != null && Resources.TryGetValue(key, out var value)) {
        return value;
      }
      if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value)) {
        return value;
      }
      return null;
    }
  }
}
