/*
 * Chooses the view template for a claim entry field from its DataType, so that each kind of input
 * (switch, text, date, picture and so on) gets its own editor layout. The templates are plain
 * settable properties, so they are normally assigned where the selector is declared, and any left
 * unset come back as null.
 */
using ElroVo.ViewModels.Claims;
using Xamarin.Forms;

namespace ElroVo.Helpers
{
    public class ClaimFieldTemplateSelector : DataTemplateSelector
    {
        public DataTemplate EmailTemplate { get; set; }
        public DataTemplate StringTemplate { get; set; }
        public DataTemplate DateTemplate { get; set; }
        public DataTemplate TextTemplate { get; set; }
        public DataTemplate SwitchTemplate { get; set; }
        public DataTemplate GuestCallTemplate { get; set; }
        public DataTemplate QuantityTemplate { get; set; }
        public DataTemplate UomTemplate { get; set; }
        public DataTemplate PictureTemplate { get; set; }
        public DataTemplate DeliveryTemplate { get; set; }
        
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Items that do not implement IClaimField, and DataType values that match no case,
            // fall through to the final return null; DataType must not be null, because
            // ToLowerInvariant is called on it.
            if (item is IClaimField)
            {
                // Matching is case-insensitive, so "Switch" and "SWITCH" both select
                // SwitchTemplate; "binary" is the data type that maps to PictureTemplate.
                switch ((item as IClaimField).DataType.ToLowerInvariant())
                {
                    case "switch":
                        return SwitchTemplate;
                    case "text":
                        return TextTemplate;
                    case "email":
                        return EmailTemplate;
                    case "date":
                        return DateTemplate;
                    case "string":
                        return StringTemplate;
                    case "guestcall":
                        return GuestCallTemplate;
                    case "quantity":
                        return QuantityTemplate;
                    case "uom":
                        return UomTemplate;
                    case "binary":
                        return PictureTemplate;
                    case "delivery":
                        return DeliveryTemplate;
                }
            }

            return null;
        }
    }
}
