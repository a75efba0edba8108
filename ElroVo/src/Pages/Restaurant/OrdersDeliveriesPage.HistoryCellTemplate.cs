/*
 * Builds, in code, the data template for delivery rows. Each row is a DeliveryCellView whose
 * visibility follows the item's Id through a converter found by key. Its parent context and tap
 * command come from the binding context of the element named BrowseDeliveriesPage.
 */
using Talteto.Shared.Pages;
using ElroVo.Controls.Cells;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    public partial class OrdersDeliveriesPage : BasePage
    {
        private DataTemplate CreateDeliveryCellTemplate()
        {
            return new DataTemplate(() =>
            {
                // This lookup runs each time the template makes a cell, so the named element must
                // already exist by then.
                var browseDeliveriesPage = this.FindByName<object>("BrowseDeliveriesPage");

                var cell = new DeliveryCellView();
                cell.SetBinding(VisualElement.IsVisibleProperty,
                    new Binding("Id", converter: FindConverter("VisibilityNotNullConverter")));
                cell.SetBinding(DeliveryCellView.ParentContextProperty,
                    new Binding("BindingContext", source: browseDeliveriesPage));

                var tap = new TapGestureRecognizer();
                tap.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.OpenOrderDeliveryCommand", source: browseDeliveriesPage));
                // "." passes the row's own item to the command.
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                cell.GestureRecognizers.Add(tap);

                return cell;
            });
        }

        private IValueConverter FindConverter(string key)
        {
            object value;
            // Page resources win over application resources. A missing key, or a value that isn't
            // an IValueConverter, yields null.
            if (Resources.TryGetValue(key, out value))
                return value as IValueConverter;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as IValueConverter;
            return null;
        }
    }
}
