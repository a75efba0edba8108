/*
 * Chooses how a saved ClaimSpecification is shown in a read-only summary, keyed on its DataType.
 * Unlike the field-entry selector, it never returns null on its own: unknown types and items of
 * other kinds get DefaultTemplate.
 */
using Talteto.Models.Restaurant.Claims;
using Xamarin.Forms;

namespace ElroVo.Helpers
{
    public class ClaimSummaryTemplateSelector : DataTemplateSelector
    {
        public DataTemplate DefaultTemplate { get; set; }
        public DataTemplate DateTemplate { get; set; }
        public DataTemplate EmptyTemplate { get; set; }
        public DataTemplate PictureTemplate { get; set; }
        public DataTemplate SwitchTemplate { get; set; }
        public DataTemplate DeliveryTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item is ClaimSpecification)
            {
                // DataType is lowered before matching, so its casing does not matter, but it must
                // be non-null.
                switch ((item as ClaimSpecification).DataType.ToLowerInvariant())
                {
                    case "date":
                        return DateTemplate;
                    // "guestcall" shares the switch layout here, while the entry selector gives it
                    // a separate GuestCallTemplate.
                    case "switch":
                    case "guestcall":
                        return SwitchTemplate;
                    case "binary":
                        return PictureTemplate;
                    // Four data types, including "product", which the entry selector does not
                    // handle, all share EmptyTemplate.
                    case "product": // Hide product
                    case "uom":  // Hide uom 
                    case "quantity": // Hide quantity
                    case "delivery": // Hide Delivery
                        return EmptyTemplate;
                }
            }

            return DefaultTemplate;
        }
    }
}
