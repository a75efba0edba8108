/*
 * Builds the item template for the orders and deliveries list, where each row holds both a
 * delivery cell and an empty-state label, and the item's Id binding decides which one is visible.
 * The label's text comes from a trigger for each group, matched on the item's Status. Converters
 * and styles are looked up in the page's resources first, then in the application's.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ElroVo.ViewModels;
using Talteto.Shared.Pages;
using Xamarin.Forms.PancakeView;
using Talteto.Models.Enums;
using ElroVo.Controls.Cells;
using Talteto.Shared.i18n;

namespace ElroVo.Pages.Restaurant
{
    public partial class OrdersDeliveriesPage : BasePage
    {
        private DataTemplate CreateDeliveryItemTemplate()
        {
            // The factory runs once per realized row, so every row gets its own views, bindings
            // and triggers.
            return new DataTemplate(() =>
            {
                var layout = new StackLayout();

                var deliveryCell = new DeliveryCellView();
                deliveryCell.SetBinding(VisualElement.IsVisibleProperty, new Binding("Id", converter: (IValueConverter)FindResource("VisibilityNotNullConverter")));
                // Binds to the page's BindingContext rather than the item's, so the cell can reach
                // the page view model.
                deliveryCell.SetBinding(DeliveryCellView.ParentContextProperty, new Binding("BindingContext", source: this));

                var tapGesture = new TapGestureRecognizer();
                // The command is resolved on the page view model, while "." passes the whole row
                // item as the parameter.
                tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.OpenOrderDeliveryCommand", source: this));
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                deliveryCell.GestureRecognizers.Add(tapGesture);
                layout.Children.Add(deliveryCell);

                var emptyStateLabel = new Label
                {
                    Margin = new Thickness(72, 0, 0, 32),
                    Style = (Style)FindResource("body_dark")
                };
                emptyStateLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Id", converter: (IValueConverter)FindResource("VisibilityNullConverter")));
                // Only these three groups get text; a Status matching none leaves the label
                // without text.
                emptyStateLabel.Triggers.Add(CreateEmptyStateTrigger(OrderDeliveryGroup.Ordered, "ordersdeliveries.overview.orderedemptystate.label"));
                emptyStateLabel.Triggers.Add(CreateEmptyStateTrigger(OrderDeliveryGroup.OpenOrder, "ordersdeliveries.overview.openorderemptystate.label"));
                emptyStateLabel.Triggers.Add(CreateEmptyStateTrigger(OrderDeliveryGroup.InDelivery, "ordersdeliveries.overview.indeliveryemptystate.label"));
                layout.Children.Add(emptyStateLabel);

                return layout;
            });
        }

        private static DataTrigger CreateEmptyStateTrigger(OrderDeliveryGroup status, string translationKey)
        {
            var trigger = new DataTrigger(typeof(Label))
            {
                Binding = new Binding("Status"),
                Value = status
            };
            trigger.Setters.Add(new Setter
            {
                Property = Label.TextProperty,
                Value = ((IMarkupExtension)new TranslateExtension { Text = translationKey }).ProvideValue(null)
            });
            return trigger;
        }

        private object FindResource(string key)
        {
            // Page-level entries override application-level entries that share the same key.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
