/*
 * Runs a barcode and QR scanning page: it sets up the camera scanner, reacts to messages about the
 * scanner mode and about scanned barcodes, and fades in a result panel for each scan. Message
 * subscriptions are added in OnAppearing and removed in OnDisappearing. Every handler moves its UI
 * work onto the main thread. Camera results go to the QrScanSuccess panel and manual results to
 * the Barcode panel, both through SetDataAndAnimate, which fills in the text, picks an icon and
 * colour from the outcome, then starts the fade.
 */
using Talteto.Shared.Helpers;
using Talteto.Shared.Interfaces;
using Talteto.Shared.Pages;
using ElroVo.Helpers;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FormsToolkit;
using Xamarin.Essentials;
using Xamarin.Forms;
using ElroVo.ViewModels;
using Talteto.Models.Enums;
using ElroVo.PageModels;
using ElroVo.PageModels.Restaurant;

namespace ElroVo.Pages.Restaurant
{
    public partial class ScanCameraPage : BasePage
    {
        public ScanCameraPage()
        {
            InitializeComponent();
            _analyticsService.LogEvent("ScanCameraPage");

            // Scanner options are replaced only when a platform helper is registered; otherwise
            // the scanner keeps its defaults. With DelayBetweenContinuousScans at 2000 ms,
            // continuous reads come at least two seconds apart, and only 1D formats and QR codes
            // are accepted.
            var helper = DependencyService.Get<IZXingHelper>();
            if (helper != null)
            {
                Scanner.Options = new ZXing.Mobile.MobileBarcodeScanningOptions()
                {
                    CameraResolutionSelector = helper.Delegate,
                    DelayBetweenContinuousScans = 2000,
                    PossibleFormats = new List<ZXing.BarcodeFormat>
                {
                        ZXing.BarcodeFormat.All_1D,
                        ZXing.BarcodeFormat.QR_CODE
                }
                };
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Dropping both subscriptions while the page is hidden stops the handlers from
            // changing this page's controls when it is off screen.
            MessagingService.Current.Unsubscribe<ScannerType>("ScannerTypeChanged");
            MessagingService.Current.Unsubscribe<ReturnBarcodeViewModel>("BarcodeScannedNewItem");
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Unsubscribing before subscribing lets OnAppearing run again safely; without it, each
            // return to the page would add another handler, and every message would be handled
            // more than once.
            MessagingService.Current.Unsubscribe<ScannerType>("ScannerTypeChanged");
            MessagingService.Current.Subscribe<ScannerType>("ScannerTypeChanged", (service, type) =>
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // A mode change hides both result panels and clears typed text, so no earlier
                    // result stays visible. Manual mode puts focus on the entry. Camera mode
                    // removes focus and asks the keyboard service, if one is registered, to hide
                    // the keyboard.
                    Barcode.Opacity = 0;
                    QrScanSuccess.Opacity = 0;
                    ManualBarcode.Text = String.Empty;
                    if (type == ScannerType.Manual)
                    {
                        ManualBarcode.Unfocus();
                        ManualBarcode.Focus();
                    }
                    else if (type == ScannerType.Camera)
                    {
                        ManualBarcode.Unfocus();
                        DependencyService.Get<IForceKeyboardDismissalService>()?.DismissKeyboard();
                    }
                });
            });

            MessagingService.Current.Unsubscribe<ReturnBarcodeViewModel>("BarcodeScannedNewItem");
            MessagingService.Current.Subscribe<ReturnBarcodeViewModel>("BarcodeScannedNewItem", (service, vm) =>
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // The result's scanner type decides which panel shows it; any other type is
                    // ignored.
                    if (vm.ScannerType == ScannerType.Camera)
                    {
                        AnimateForCamera(vm);
                    }
                    else if (vm.ScannerType == ScannerType.Manual)
                    {
                        AnimateForManual(vm);
                    }
                });
            });
        }

        private void AnimateForManual(ReturnBarcodeViewModel vm)
        {
            SetDataAndAnimate(Barcode, BarcodeIcon, BarcodeText, vm);
        }

        private void AnimateForCamera(ReturnBarcodeViewModel vm)
        {
            SetDataAndAnimate(QrScanSuccess, ScanningIcon, ScanningText, vm);
        }

        private void SetDataAndAnimate(VisualElement element, Label icon, Label barcodeText, ReturnBarcodeViewModel vm) {
            // Opacity is reset to 0 so the fade always starts from hidden, even over a result that
            // is still showing. An option that matches no case leaves the icon as the previous
            // result set it.
            element.Opacity = 0;
            
            barcodeText.Text = vm.Barcode;
            switch (vm.ScanningOptions)
            {
                case Talteto.Models.Enums.ScanningOptions.Dispute:
                    icon.Text = "\uE948";
                    icon.TextColor = ResourceFinder.Get<Color>("pumpkin");
                    break;
                case Talteto.Models.Enums.ScanningOptions.Invalid:
                    icon.Text = "\uE948";
                    icon.TextColor = ResourceFinder.Get<Color>("tomato_red");
                    break;
                case Talteto.Models.Enums.ScanningOptions.Success:
                    icon.Text = "\uE946";
                    icon.TextColor = ResourceFinder.Get<Color>("fresh_green");
                    break;
            }

            SetAnimation(element);
        }
        

        public void FlashButton_Clicked(object sender, EventArgs e)
        {
            // The button text switches between two glyphs to match the new torch state.
            Scanner.IsTorchOn = !Scanner.IsTorchOn;
            FlashButton.Text = Scanner.IsTorchOn ? "\uE911" : "\uE91F";
        }

        public void Handle_ClearTapped(object sender, EventArgs e)
        {
            ManualBarcode.Text = string.Empty;
        }

        void Handle_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The clear icon shows only while the entry holds text; nothing happens if the field
            // is null.
            if (ClearIcon != null)
                ClearIcon.IsVisible = !string.IsNullOrEmpty(e.NewTextValue);
        }

        public async Task SetAnimation(VisualElement element)
        {
            // The element becomes visible, then after a 300 ms wait its opacity goes from 0 to 1
            // over 300 ms in 16 ms steps. The finish callback sets opacity to exactly 1, and the
            // repeat callback returns false, so the animation runs once.
            element.IsVisible = true;

            await Task.Delay(300);
            var animationAlpha = new Animation(v => element.Opacity = v, 0, 1);
            animationAlpha.Commit(this, "SimpleAnimation", 16, 300, Xamarin.Forms.Easing.CubicInOut,
                (v, c) => element.Opacity = 1, () => false);
        }

        protected override bool OnBackButtonPressed()
        {
            // Back presses go to the page model's BackCommand on the main thread; returning true
            // stops the default back navigation.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                var pageModel = BindingContext as ScanCameraPageModel;
                pageModel.BackCommand.Execute(null);
            });
            return true;
        }
    }
}
