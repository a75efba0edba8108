// Stand-in for ZXing.Net.Mobile's MobileBarcodeScanningOptions (package not served): the scanning
// settings the app hands the scanner view (formats, delay, camera resolution choice); the decoding
// itself is done by the served ZXing.Net.
using System.Collections.Generic;
using ZXing;

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
        public delegate CameraResolution CameraResolutionSelectorDelegate(List<CameraResolution> availableResolutions);

        public CameraResolutionSelectorDelegate CameraResolutionSelector { get; set; }
        public int DelayBetweenContinuousScans { get; set; } = 1000;
        public List<BarcodeFormat> PossibleFormats { get; set; } = new List<BarcodeFormat>();
        public bool? TryHarder { get; set; }
        public bool UseNativeScanning { get; set; }

        public static MobileBarcodeScanningOptions Default => new MobileBarcodeScanningOptions();
    }

    public class CameraResolution
    {
        public int Width { get; set; }
        public int Height { get; set; }
    }
}
