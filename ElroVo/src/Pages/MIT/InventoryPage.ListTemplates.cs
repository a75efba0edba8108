/*
 * Builds the item templates for the inventory lists. Both use the same count cell with padding and
 * a tap that runs a command from the page's binding context: the current-list command or the
 * history command, with the tapped item as the parameter.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Talteto.Models.MIT;
using Talteto.Shared.Pages;
using ElroVo.Controls.Cells.MIT;

namespace ElroVo.Pages.MIT
{
    public partial class InventoryPage : BasePage
    {
        private DataTemplate CreateItemTemplate()
        {
            return CreateCountListTemplate("BindingContext.ItemClickCommand");
        }

        private DataTemplate CreateHistoryItemTemplate()
        {
            return CreateCountListTemplate("BindingContext.HistoryItemClickCommand");
        }

        private DataTemplate CreateCountListTemplate(string commandPath)
        {
            return new DataTemplate(() =>
            {
                var cell = new CountListCellView();
                cell.SetValue(Xamarin.Forms.Layout.PaddingProperty, new Thickness(12, 4));

                var tap = new TapGestureRecognizer();
                // The source is the page, so the path goes through BindingContext to reach the
                // page model's command instead of looking on the item.
                tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath, source: this));
                // "." passes the cell's own binding context, the count item, as the command
                // parameter.
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                cell.GestureRecognizers.Add(tap);

                return cell;
            });
        }
    }
}
