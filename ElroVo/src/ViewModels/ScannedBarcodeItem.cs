/*
 * Pairs a barcode with a scanned flag; the two-argument constructor chains to the one-argument
 * one, and IsScanned otherwise defaults to false.
 */
namespace ElroVo.ViewModels
{
    public class ScannedBarcodeItem
    {
        public bool IsScanned { get; set; }
        public string Barcode { get; set; }

        public ScannedBarcodeItem(string barcode)
        {
            Barcode = barcode;
        }

        public ScannedBarcodeItem(string barcode, bool isScanned):this(barcode)
        {
            IsScanned = isScanned;
        }
    }
}
