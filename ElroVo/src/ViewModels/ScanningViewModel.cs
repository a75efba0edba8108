/*
 * Carries the scanned barcode items; the list stays null until assigned.
 */
using System.Collections.Generic;

namespace ElroVo.ViewModels
{
    public class ScanningViewModel
    {
        public List<ScannedBarcodeItem> Barcodes { get; set; }
    }
}
