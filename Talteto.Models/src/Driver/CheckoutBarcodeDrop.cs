/*
 * Pairs one barcode with an optional drop date, where null means no date was set.
 */
using System;

namespace Talteto.Models.Driver
{
    public class CheckoutBarcodeDrop
    {
        public string Barcode { get; set; }
        public DateTime? DropDate { get; set; }
    }
}
