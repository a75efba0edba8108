/*
 * Builds a list cell template that shows each order template line's key as a label and its long
 * description in an editable entry.
 */
namespace ElroVo.Pages.Restaurant
{
    using Talteto.Models.Extensions;
    using Talteto.Models.Restaurant.Orders;
    using Talteto.Models.Restaurant.Orders.Responses;
    using Talteto.Models.Restaurant.OrderTemplates;
    using Talteto.Models.Restaurant.Venues;
    using Talteto.Shared.Extensions;
    using Talteto.Shared.Pages;
    using Talteto.Shared.Services;

    using ElroVo.Infrastructure.Models;
    using ElroVo.ViewModels;

    using Newtonsoft.Json;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TemplatesDetailPage : BasePage
    {
        // Template for a single order template line (bound to OrderTemplateLineViewModel).
        private static DataTemplate CreateOrderTemplateLineTemplate()
        {
            // The factory runs for every cell the list creates, so each row gets its own Label and
            // Entry rather than sharing one view.
            return new DataTemplate(() =>
            {
                var suKeyLabel = new Label();
                suKeyLabel.SetBinding(Label.TextProperty, "OrderTemplateLine.Su.ConsolidatedSuKey", BindingMode.OneWay);

                var descriptionEntry = new Entry();
                // Two-way, so typing in the entry writes the text back to the bound line's
                // description.
                descriptionEntry.SetBinding(Entry.TextProperty, "OrderTemplateLine.Su.LongDescr", BindingMode.TwoWay);

                // StackLayout defaults to vertical orientation, so the key sits above the
                // description.
                return new ViewCell
                {
                    View = new StackLayout
                    {
                        Children = { suKeyLabel, descriptionEntry }
                    }
                };
            });
        }
    }
}
