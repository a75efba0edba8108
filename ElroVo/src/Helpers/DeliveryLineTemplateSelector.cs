/*
 * Chooses the row template for a delivery line by checking, in a fixed priority, whether it is
 * locked, whether it belongs to the history view, and whether it needs a claim.
 */
using Xamarin.Forms;
using Talteto.Models.Restaurant.Deliveries;

namespace ElroVo.Helpers
{
    public class DeliveryLineTemplateSelector : DataTemplateSelector
    {
        public DataTemplate DeliveryLineTemplate { get; set; }
        public DataTemplate DeliveryLineClaimNeededTemplate { get; set; }
        public DataTemplate DeliveryLineClaimDoneTemplate { get; set; }
        public DataTemplate DeliveryLineHistoryClaimTemplate { get; set; }
        public DataTemplate DeliveryLineHistoryTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // The direct cast means the item must be a DeliveryLine; any other type throws
            // InvalidCastException.
            var deliveryItem = (DeliveryLine)item;

            // A locked line always gets the claim-done row, even in the history view and even when
            // NeedsClaim is true.
            if (deliveryItem.IsLocked)
            {
                return DeliveryLineClaimDoneTemplate;
            }

            // The comparison is exact and case-sensitive, so "history" would not match.
            if (deliveryItem.ViewName == "HISTORY")
            {
                // A null NeedsClaim is treated as false.
                if (deliveryItem.NeedsClaim.GetValueOrDefault())
                {
                    return DeliveryLineHistoryClaimTemplate;
                }

                return DeliveryLineHistoryTemplate;
            }

            if (deliveryItem.NeedsClaim.GetValueOrDefault())
            {
                return DeliveryLineClaimNeededTemplate;
            }

            return DeliveryLineTemplate;
        }
    }
}
