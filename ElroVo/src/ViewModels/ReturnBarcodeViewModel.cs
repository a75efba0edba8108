/*
 * Plain data holder for one scanned return barcode: registration time, optional id, scanning
 * options and scanner type, with no change notification.
 */
using System;
using Talteto.Models.Enums;
namespace ElroVo.ViewModels
{
    public class ReturnBarcodeViewModel
    {
        public string Barcode { get; set; }
        public DateTime RegisterDate { get; set; }
        public long? Id { get; set; }
        public ScanningOptions ScanningOptions { get; set; }
        public ScannerType ScannerType { get; set; }
    }
}
