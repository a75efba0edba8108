/*
 * Supplies a localized header label by picking one of two translation keys from the logistics key
 * type, read through the running App instance.
 */
using System;

namespace ElroVo.ViewModels
{
    public class LogisticsKeys
    {
        public string Text
        {
            get
            {
                // Only DeliveryBarcode gets the delivery header; every other type falls through to
                // the customer order key.
                if (Type == LogisticsKeyType.DeliveryBarcode)
                {
                    return (Xamarin.Forms.Application.Current as App).GetTranslationForKey("deliverydetail.header.headertext.label");
                }

                return (Xamarin.Forms.Application.Current as App).GetTranslationForKey("customerorderdetail.header.headtext.label");
            }
        }

        public LogisticsKeyType Type { get; set; }
    }
}
