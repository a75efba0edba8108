/*
 * Page model for a barcode scanning page that takes codes either from a ZXing camera result or
 * from text typed by hand. It checks each code against the codes already scanned and, optionally,
 * against a list of allowed codes. Both inputs go through ParseScanResult, which cleans the text
 * and, when GS1 parsing finds an AI "00" value first, keeps that value. ScanResult then sorts the
 * code into an outcome: it records the code, closes the page with it, or only reports it, and each
 * reported outcome is broadcast through MessagingService with a translated status text. Init sets
 * the mode from its data and handles the camera permission, ViewIsAppearing checks the permission
 * again unless a child page has just returned, and Back hands the collected list to the previous
 * page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using FormsToolkit;
using ElroVo.Helpers;
using ElroVo.ViewModels;
using Talteto.Models.Enums;
using Talteto.Shared.Helpers;
using Talteto.Shared.Helpers.Versacode;
using MvvmHelpers.Commands;
using Xamarin.Essentials;
using ZXing;

namespace ElroVo.PageModels.Restaurant
{
    public class ScanCameraPageModel : BasePageModel
    {
        /// <summary>
        /// Set by ReverseInit and cleared by the next ViewIsAppearing, so that one appearance after
        /// a child page returns skips the permission check and the reset of the scanner type.
        /// </summary>
        protected bool _isReverseInit;

        #region Constructor
        public ScanCameraPageModel()
        {
            // The camera view passes a ZXing Result into ScanResultCommand, while
            // ManualScanCommand ignores its parameter and reads ManualBarcode instead.
            ScanResultCommand = new Command<Result>(async x => await ZxingScanResult(x));
            SwitchScannerTypeCommand = new Command<ScannerType>(SwitchScannerType);
            ManualScanCommand = new Command(async x => await ScanManual());
            // Opens the app's system settings page, where a user who has declined the camera
            // permission can grant it.
            OpenPreferencesCommand = new Command(AppInfo.ShowSettingsUI);

        }
        #endregion
        #region Permissions
        /// <summary>
        /// Last known camera permission status. ShouldShowCamera is computed from it, so each
        /// assignment is followed by a ShouldShowCamera change notification, sent either directly
        /// or through SetPermissionVisibility.
        /// </summary>
        private PermissionStatus _cameraPermission;
        private bool _shouldShowCameraPermissionRequest;

        #endregion

        #region Properties
        #region boolean properties
        /// <summary>
        /// When true, GetScanningOptions rejects any code not in _validBarcodes as NotInThisList.
        /// Init sets it together with CloseOnScan when it receives a list of strings.
        /// </summary>
        private bool _onlyAllowValidBarcodes;

        public bool OnlyAllowValidBarcodes
        {
            get
            {
                return _onlyAllowValidBarcodes;
            }
            set
            {
                if (_onlyAllowValidBarcodes == value)
                {
                    return;
                }
                _onlyAllowValidBarcodes = value;
                RaisePropertyChanged();
            }
        }
        private bool _closeOnScan;

        /// <summary>
        /// When true, a successful scan pops the page and returns the code, instead of adding it to
        /// ScannedBarcodes.
        /// </summary>
        public bool CloseOnScan
        {
            get
            {
                return _closeOnScan;
            }
            set
            {
                if (_closeOnScan == value)
                {
                    return;
                }
                _closeOnScan = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// Helper property to see if the camera permission has been declined.
        /// </summary>
        /// <value><c>true</c> if should show camera permission request; otherwise, <c>false</c>.</value>
        public bool ShouldShowCameraPermissionRequest
        {
            get
            {
                return _shouldShowCameraPermissionRequest;
            }
            set
            {
                if (_shouldShowCameraPermissionRequest == value)
                {
                    return;
                }
                _shouldShowCameraPermissionRequest = value;
                RaisePropertyChanged("ShouldShowCameraPermissionRequest");
            }
        }
        /// <summary>
        /// Helper property to show or hide the camera. It utilizes <see cref="SelectedScannerType"/> and <see cref="_cameraPermission"/>
        /// </summary>
        /// <value><c>true</c> if should show camera; otherwise, <c>false</c>.</value>
        public bool ShouldShowCamera
        {
            get
            {
                // Example: in Camera mode with a Denied status this is false, and
                // SwitchScannerType sets ShouldShowCameraPermissionRequest to true in its place.
                return (SelectedScannerType == ScannerType.Camera) && _cameraPermission == PermissionStatus.Granted;
            }
        }
        private ScannerType _selectedScannerType;

        /// <summary>
        /// Switches the type of the scanner that are used. Supported type values are Manual and Camera.
        /// </summary>
        /// <value>The type of the selected scanner.</value>
        public ScannerType SelectedScannerType
        {
            get
            {
                return _selectedScannerType;
            }
            set
            {
                if (_selectedScannerType == value)
                {
                    return;
                }
                _selectedScannerType = value;
                // ShouldShowCamera depends on the scanner type, so its change is announced here as
                // well.
                RaisePropertyChanged("ShouldShowCamera");
                RaisePropertyChanged();
            }
        }
        public String ScanPageTitle
        {
            get
            {
                return GetTranslationForKey("scanning.barcode.title.label").ToUpper();
            }
        }
        #endregion
        #region String Properties

        /// <summary>
        /// Entry field for ManualScan type. 
        /// </summary>
        /// <value>The manual barcode.</value>
        private string _manualBarcode;
        public string ManualBarcode
        {
            get
            {
                return _manualBarcode;
            }
            set
            {
                if (string.Equals(_manualBarcode, value, StringComparison.Ordinal))
                {
                    return;
                }
                _manualBarcode = value;
                RaisePropertyChanged("ManualBarcode");
            }
        }

        /// <summary>
        /// Allowed codes, matched by exact string against the cleaned scan text. Init assigns the
        /// caller's list object directly, so the page and the caller share the same list.
        /// </summary>
        private List<string> _validBarcodes = new List<string>();
        /// <summary>
        /// Property that exists in order to not accept duplicated barcodes.
        /// </summary>
        /// <value>The scanned barcodes.</value>
        private List<ScannedBarcodeItem> _scannedBarcodes = new List<ScannedBarcodeItem>();
        /// <summary>
        /// ScanResult and Init add to this list in place and do not go through the setter, so
        /// ScanResult raises ScannedCount itself after adding.
        /// </summary>
        public List<ScannedBarcodeItem> ScannedBarcodes
        {
            get
            {
                return _scannedBarcodes;
            }
            set
            {
                if (object.Equals(_scannedBarcodes, value))
                {
                    return;
                }
                _scannedBarcodes = value;
                RaisePropertyChanged("ScannedCount");
                RaisePropertyChanged();
            }
        }
        public int ScannedCount
        {
            get
            {
                return ScannedBarcodes.Count;
            }
        }
        /// <summary>
        /// Updated by SendMessageBarcodeScanned for every reported outcome, including duplicates
        /// and rejected codes.
        /// </summary>
        private String _lastScanned;

        /// <summary>
        /// Last single barcode that scanned in camera.
        /// </summary>
        /// <value>The last scanned.</value>
        public String LastScanned
        {
            get
            {
                return _lastScanned;
            }
            set
            {
                if (string.Equals(_lastScanned, value, StringComparison.Ordinal))
                {
                    return;
                }
                _lastScanned = value;
                RaisePropertyChanged();
            }
        }
        private ICommand _openPreferencesCommand;

        public ICommand OpenPreferencesCommand
        {
            get
            {
                return _openPreferencesCommand;
            }
            set
            {
                if (object.Equals(_openPreferencesCommand, value))
                {
                    return;
                }
                _openPreferencesCommand = value;
                RaisePropertyChanged();
            }
        }
        #endregion

        public ICommand ScanResultCommand { get; }
        public ICommand SwitchScannerTypeCommand { get; }
        private ICommand _manualScanCommand;

        public ICommand ManualScanCommand
        {
            get
            {
                return _manualScanCommand;
            }
            set
            {
                if (object.Equals(_manualScanCommand, value))
                {
                    return;
                }
                _manualScanCommand = value;
                RaisePropertyChanged();
            }
        }
        #endregion
        #region Manual methods
        /// <summary>
        /// Scans manually added barcode.
        /// </summary>
        /// <returns>The manual.</returns>
        protected async Task ScanManual()
        {
            // Runs only in Manual mode and only when the entry is not null. An empty string still
            // passes this check and goes on to parsing.
            if (SelectedScannerType == ScannerType.Manual && ManualBarcode != null)
            {
                await ParseScanResult(ManualBarcode, manual: true);
            }
        }
        #endregion
        #region Result methods
        async Task ZxingScanResult(Result result)
        {
            await ParseScanResult(result.Text);
        }
        protected async Task ParseScanResult(string text, bool manual = false)
        {
            // Brackets and all whitespace are stripped, so a readable GS1 form becomes raw text.
            // Example: "(00) 1234" becomes "001234".
            var scanResult = text.Replace("(", "").Replace(")", "");
            scanResult = Regex.Replace(scanResult, @"\s+", "");
            var resultDict = GS1.Parse(scanResult, false);
            if (resultDict.Any())
            {
                // The sequence of AIs in the order the parsed result lists them. FirstOrDefault
                // and LastOrDefault below read its two ends.
                var items = resultDict.Select(x => x.Key.AI);
                //case for GS1-128 items that have checksum at their end
                if (items.FirstOrDefault() == "00" && items.LastOrDefault() == "CheckSum")
                {
                    // When the AI "00" comes first and "CheckSum" comes last, the stored code is
                    // the "00" value with the checksum value appended to it.
                    await ScanResult(resultDict.Where(x => x.Key.AI == "00").FirstOrDefault().Value + resultDict.Where(x => x.Key.AI == "CheckSum").FirstOrDefault().Value, manual);
                }
                else if (items.FirstOrDefault() == "00")
                {
                    // The "00" value is first but no trailing checksum entry follows, so only that
                    // value is used.
                    await ScanResult(resultDict.Where(x => x.Key.AI == "00").FirstOrDefault().Value, manual);
                }
                else
                    await ScanResult(scanResult, manual);
            }
            else
                await ScanResult(scanResult, manual);
        }
        protected async Task ScanResult(string scanResult, bool manual)
        {
            // Duplicates are checked before the allowed list, so a code that is both already
            // scanned and not allowed is reported as AlreadyExists.
            ScanningOptions scanningOption = GetScanningOptions(scanResult);
            if (scanningOption == ScanningOptions.Success)
            {
                if (!CloseOnScan)
                {
                    // The code is recorded only on Success. ScannedCount is raised by hand because
                    // the list changed in place.
                    ScannedBarcodes.Add(new ScannedBarcodeItem(scanResult, true));
                    RaisePropertyChanged(nameof(ScannedCount));
                }
                else
                {
                    // In single-scan mode the page returns the code to its caller, and the early
                    // return skips the broadcast and leaves LastScanned unchanged.
                    await PopPageModel(scanResult);
                    return;
                }
             }
            // Duplicates and codes outside the list reach this line without being recorded. The
            // message text is the code, a space, then the translated label, such as "123 "
            // followed by the success label.
            SendMessageBarcodeScanned(scanResult, scanningOption, scanResult + " " + CompileScanningText(scanningOption));
        }
     
        private string CompileScanningText(ScanningOptions scanningOption)
        {
            string retVal = String.Empty;
            // The label depends on the current input mode. Any other scanner type leaves retVal
            // empty, so the message text ends with a bare trailing space.
            switch (SelectedScannerType)
            {
                case ScannerType.Camera:
                    {
                        retVal = ScanningTextForCamera(scanningOption);
                    }
                    break;
                case ScannerType.Manual:
                    {
                        retVal = ScanningTextForManual(scanningOption);
                    }
                    break;
                default:
                    break;
            }
            return retVal;
        }
        /// <summary>
        /// String selection switch for scanning options when the barcode is scanned with camera.
        /// </summary>
        /// <returns>The for camera.</returns>
        /// <param name="scanningOption">Scanning option.</param>
        private string ScanningTextForCamera(ScanningOptions scanningOption)
        {
            // Any option other than these three gives an empty label.
            switch (scanningOption)
            {
                case ScanningOptions.Success:
                    {
                        return GetTranslationForKey("scanning.camera.enteredsuccess.label");
                    }
                case ScanningOptions.AlreadyExists:
                    {
                        return GetTranslationForKey("scanning.camera.enteredalready.label");
                    }
                case ScanningOptions.NotInThisList:
                    {
                        return GetTranslationForKey("scanning.camera.notinthelist.label");
                    }
                default:
                    return string.Empty;
            }
        }
        /// <summary>
        /// String selection switch for scanning options when the barcode is scanned with manual barcode that entered in entry.
        /// </summary>
        /// <returns>The for manual.</returns>
        /// <param name="scanningOption">Scanning option.</param>
        private string ScanningTextForManual(ScanningOptions scanningOption)
        {
            switch (scanningOption)
            {
                case ScanningOptions.Success:
                    {
                        return GetTranslationForKey("scanning.manual.enteredsuccess.label");
                    }
                case ScanningOptions.AlreadyExists:
                    {
                        return GetTranslationForKey("scanning.manual.enteredalready.label");
                    }
                case ScanningOptions.NotInThisList:
                    {
                        return GetTranslationForKey("scanning.manual.notinthelist.label");
                    }
                default:
                    return string.Empty;
            }
        }
        private ScanningOptions GetScanningOptions(string scanResult)
        {
            // Matches stored Barcode values with ordinary string equality, so codes that Init
            // restored from a ScanningViewModel also count as duplicates.
            if (ScannedBarcodes.Any(item => item.Barcode == scanResult))
            {
                return ScanningOptions.AlreadyExists;
            }
            if (OnlyAllowValidBarcodes && !_validBarcodes.Contains(scanResult))
            {
                return ScanningOptions.NotInThisList;
            }

            return ScanningOptions.Success;
        }
        protected void SendMessageBarcodeScanned(string scanResult, ScanningOptions options, string text)
        {
            LastScanned = scanResult;
            // The Barcode field of the message carries the display text, code plus label, not the
            // bare code. The bare code is in LastScanned, and the time is taken in UTC.
            MessagingService.Current.SendMessage("BarcodeScannedNewItem", new ReturnBarcodeViewModel()
            {
                Barcode = text,
                RegisterDate = DateTime.UtcNow,
                ScannerType = SelectedScannerType,
                ScanningOptions = options
            });
        }
        protected void SwitchScannerType(ScannerType type)
        {
            // The message goes out before the state changes. ShouldShowCameraPermissionRequest is
            // true only in Camera mode without a granted permission.
            MessagingService.Current.SendMessage("ScannerTypeChanged", type);
            SelectedScannerType = type;
            ShouldShowCameraPermissionRequest = (type == ScannerType.Camera && _cameraPermission != PermissionStatus.Granted);
            RaisePropertyChanged("ShouldShowCamera");
        }
        #endregion
        #region Overrides
        protected async override void ViewIsAppearing(object sender, EventArgs e)
        {
            base.ViewIsAppearing(sender, e);
            // On a normal appearance the status is only checked, not requested, so a permission
            // granted in settings is noticed. SwitchScannerType then runs after
            // SetPermissionVisibility and replaces its mode-independent flag with one that takes
            // the mode into account.
            if (!_isReverseInit)
            {
                _cameraPermission = await Permissions.CheckStatusAsync<Permissions.Camera>();
                SetPermissionVisibility();
                SwitchScannerType(SelectedScannerType);
            }
            else
                _isReverseInit = false;
        }
        /// <summary>
        /// Two shapes of initData are handled. A ScanningViewModel restores earlier scans, and a
        /// list of strings switches the page to validated single-scan mode.
        /// </summary>
        public async override void Init(object initData)
        {
            base.Init(initData);
            if (initData is ScanningViewModel model)
            {
                ScannedBarcodes.AddRange(model.Barcodes);
            }
            if (initData is List<string> barcodes)//initialization from another page where v barcode is valid and should close on single scan
            {
                // Both flags are turned on together, so a valid scan both matches the list and
                // closes the page.
                _validBarcodes = barcodes;
                OnlyAllowValidBarcodes = true;
                CloseOnScan = true;
            }
            // HandlePermissions acts only if the selected type is already Camera at this point.
            await HandlePermissions();
        }

        /// <summary>
        /// Runs when a page pushed from this one returns. The flag it sets makes the following
        /// ViewIsAppearing skip its permission and mode refresh.
        /// </summary>
        public override void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);
            _isReverseInit = true;
        }
        /// <summary>
        /// Handles Xamarin.Essentials permissions for camera.
        /// </summary>
        /// <returns>The permissions.</returns>
        protected async Task HandlePermissions()
        {
            if (SelectedScannerType == ScannerType.Camera)
            {
                // The returned status is stored first, so that SetPermissionVisibility reads the
                // new value.
                _cameraPermission = await PermissionHelper.CheckAndRequestPermissionAsync(new Permissions.Camera());
                SetPermissionVisibility();
            }
        }
        protected void SetPermissionVisibility()
        {
            // Ignores the scanner mode. In ViewIsAppearing, the SwitchScannerType call that
            // follows applies the mode afterwards.
            ShouldShowCameraPermissionRequest = (_cameraPermission != PermissionStatus.Granted);
            RaisePropertyChanged("ShouldShowCamera");
        }

        protected override Task Back(object data)
        {
            // Returns the same list object wrapped in a ScanningViewModel, the shape Init accepts
            // to restore earlier scans.
            return PopPageModel(new ScanningViewModel() { Barcodes = ScannedBarcodes });
        }
        #endregion
    }
}
