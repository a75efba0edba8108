/*
 * Builds, in code, the row template for the page's delivery-check list. Each row is a ViewCell
 * holding a SwipeView: its left swipe item runs the page's swipe-left command, and its content is
 * a DeliveryCheckLineView bound to two more page commands. The commands are bound with the page as
 * source, so they resolve against the page's BindingContext, while "." passes the row's own item
 * as the parameter. Colours and styles come from FindResource, which looks in the page's resources
 * first, then the application's, and throws if neither has the key.
 */
using Talteto.Shared.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ElroVo.Controls.Cells.DeliveryCheck;

namespace ElroVo.Pages.Restaurant.DeliveryCheck
{
    public partial class DeliveryCheckPage : BasePage
    {
        private DataTemplate CreateDeliveryCheckLineTemplate()
        {
            // DataTemplate takes a factory, so each cell the list creates gets its own fresh views
            // and its own SwipeStarted subscription.
            return new DataTemplate(CreateDeliveryCheckLineCell);
        }

        private ViewCell CreateDeliveryCheckLineCell()
        {
            var swipeView = new SwipeView
            {
                BackgroundColor = (Color)FindResource("cool_gray_30"),
                Margin = new Thickness(0, 0, 0, 6)
            };
            // Every created row subscribes the same page handler, so that handler is shared by all
            // rows.
            swipeView.SwipeStarted += SwipeView_SwipeStarted;

            var swipeItems = new SwipeItems
            {
                Mode = SwipeMode.Execute
            };

            var swipeItemView = new SwipeItemView
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            // With the page as source, the path walks through the page's BindingContext rather
            // than the row's item.
            swipeItemView.SetBinding(SwipeItemView.CommandProperty, new Binding("BindingContext.SwipeLeftCommand", source: this));
            swipeItemView.SetBinding(SwipeItemView.CommandParameterProperty, new Binding("."));

            var iconLabel = new Label
            {
                Margin = new Thickness(16, 0, 0, 0),
                Padding = new Thickness(0),
                VerticalOptions = LayoutOptions.Center,
                FontSize = 32,
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Text = "\uE91B",
                TextColor = (Color)FindResource("fresh_green"),
                Style = (Style)FindResource("label_icon")
            };

            swipeItemView.Content = iconLabel;
            swipeItems.Add(swipeItemView);
            swipeView.LeftItems = swipeItems;

            var lineView = new DeliveryCheckLineView();
            lineView.SetValue(Xamarin.Forms.Layout.PaddingProperty, new Thickness(16, 0));
            lineView.SetBinding(DeliveryCheckLineView.CommandProperty, new Binding("BindingContext.ShowProductMenuCommand", source: this));
            lineView.SetBinding(DeliveryCheckLineView.CommandParameterProperty, new Binding("."));
            // Unlike the first command, no parameter binding is set here for the second command.
            lineView.SetBinding(DeliveryCheckLineView.SecondCommandProperty, new Binding("BindingContext.AdjustQuantityCommand", source: this));

            swipeView.Content = lineView;

            return new ViewCell
            {
                View = swipeView
            };
        }

        private object FindResource(string key)
        {
            // The page's resources win over application resources that share the same key.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;

            // A missing key raises an exception while the cell is being built instead of returning
            // null.
            throw new XamlParseException($"StaticResource not found for key {key}");
        }
    }
}
