/*
 * Groups CheckoutBarcodeDrop entries under one drop location key; the Barcodes list has no
 * initializer and starts null.
 */
using System.Collections.Generic;

namespace Talteto.Models.Driver
{
    public class CheckoutBarcodeDropLocation
    {
        public string DropLocationKey { get; set; }
        public IList<CheckoutBarcodeDrop> Barcodes { get; set; }
    }
}
