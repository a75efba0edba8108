// Stand-in for ZXing.Net.Mobile.Forms' ZXingScannerView (package not served). There is no camera:
// the host's text screen feeds the view an image file (decoded for real by the served ZXing.Net on
// SkiaSharp pixels) or a typed code (read as CODE_128 where the options allow it). A result is only reported while IsScanning and
// IsAnalyzing are both on, as with the camera; it is raised through OnScanResult and ScanResultCommand.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using SkiaSharp;
using Xamarin.Forms;
using ZXing.Mobile;

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingScannerView : View
    {
        public delegate void ScanResultDelegate(Result result);

        public static readonly BindableProperty OptionsProperty =
            BindableProperty.Create(nameof(Options), typeof(MobileBarcodeScanningOptions), typeof(ZXingScannerView), MobileBarcodeScanningOptions.Default);
        public static readonly BindableProperty IsScanningProperty =
            BindableProperty.Create(nameof(IsScanning), typeof(bool), typeof(ZXingScannerView), false);
        public static readonly BindableProperty IsAnalyzingProperty =
            BindableProperty.Create(nameof(IsAnalyzing), typeof(bool), typeof(ZXingScannerView), true);
        public static readonly BindableProperty IsTorchOnProperty =
            BindableProperty.Create(nameof(IsTorchOn), typeof(bool), typeof(ZXingScannerView), false);
        public static readonly BindableProperty ResultProperty =
            BindableProperty.Create(nameof(Result), typeof(Result), typeof(ZXingScannerView), null, BindingMode.OneWayToSource);
        public static readonly BindableProperty ScanResultCommandProperty =
            BindableProperty.Create(nameof(ScanResultCommand), typeof(ICommand), typeof(ZXingScannerView));

        public event ScanResultDelegate OnScanResult;

        public MobileBarcodeScanningOptions Options { get => (MobileBarcodeScanningOptions)GetValue(OptionsProperty); set => SetValue(OptionsProperty, value); }
        public bool IsScanning { get => (bool)GetValue(IsScanningProperty); set => SetValue(IsScanningProperty, value); }
        public bool IsAnalyzing { get => (bool)GetValue(IsAnalyzingProperty); set => SetValue(IsAnalyzingProperty, value); }
        public bool IsTorchOn { get => (bool)GetValue(IsTorchOnProperty); set => SetValue(IsTorchOnProperty, value); }
        public Result Result { get => (Result)GetValue(ResultProperty); set => SetValue(ResultProperty, value); }
        public ICommand ScanResultCommand { get => (ICommand)GetValue(ScanResultCommandProperty); set => SetValue(ScanResultCommandProperty, value); }

        /// <summary>Decodes the barcode in an image file, or reads a text that is no path as the code; true when one was reported.</summary>
        public bool Feed(string imagePath)
        {
            if (!IsScanning || !IsAnalyzing)
                return false;
            if (!File.Exists(imagePath) && imagePath.IndexOfAny(new[] { '/', '\\' }) < 0)
            {
                var allowed = AllowedFormats();
                return Feed(imagePath, allowed.Count == 0 || allowed.Contains(BarcodeFormat.CODE_128) ? BarcodeFormat.CODE_128 : allowed[0]);
            }
            using (var decoded = SKBitmap.Decode(imagePath))
            {
                if (decoded == null)
                    return false;
                using (var rgba = decoded.Copy(SKColorType.Rgba8888))
                {
                    var source = new RGBLuminanceSource(rgba.Bytes, rgba.Width, rgba.Height, RGBLuminanceSource.BitmapFormat.RGBA32);
                    var reader = new BarcodeReaderGeneric { AutoRotate = true };
                    var formats = AllowedFormats();
                    if (formats.Count > 0)
                        reader.Options.PossibleFormats = formats;
                    reader.Options.TryHarder = Options?.TryHarder ?? true;
                    var result = reader.Decode(source);
                    return result != null && Report(result);
                }
            }
        }

        /// <summary>Reports a code typed in place of a camera read, if the options allow its format.</summary>
        public bool Feed(string text, BarcodeFormat format)
        {
            if (!IsScanning || !IsAnalyzing || string.IsNullOrEmpty(text))
                return false;
            var formats = AllowedFormats();
            if (formats.Count > 0 && !formats.Contains(format))
                return false;
            return Report(new Result(text, null, null, format));
        }

        // Options list combined formats such as All_1D; they are split into the single formats they hold.
        List<BarcodeFormat> AllowedFormats()
        {
            var single = Enum.GetValues(typeof(BarcodeFormat)).Cast<BarcodeFormat>()
                .Where(f => f != 0 && ((int)f & ((int)f - 1)) == 0).ToList();
            return (Options?.PossibleFormats ?? new List<BarcodeFormat>())
                .SelectMany(f => single.Where(s => (f & s) == s)).Distinct().ToList();
        }

        bool Report(Result result)
        {
            Result = result;
            OnScanResult?.Invoke(result);
            if (ScanResultCommand?.CanExecute(result) == true)
                ScanResultCommand.Execute(result);
            return true;
        }
    }
}
