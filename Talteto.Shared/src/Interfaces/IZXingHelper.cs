/*
 * Exposes a settable ZXing delegate that selects the camera resolution for barcode scanning.
 */
using ZXing.Mobile;

namespace Talteto.Shared.Interfaces
{
    public interface IZXingHelper
    {
        MobileBarcodeScanningOptions.CameraResolutionSelectorDelegate Delegate { get; set; }
    }
}
