/*
 * Drives the overview page of a counting list. Init maps the FileViewModel to a CountingListModel,
 * flattens every location's items into _products for the counters, and copies the in-progress and
 * completed flags. Start marks the file as in progress, stores it and opens the counting page;
 * tapping an item opens that page at the item, but only while counting is in progress and not
 * completed. Complete shows the confirmation dialog when everything is finished, or a warning
 * whose ContinueAnyway leads to the same dialog. Export saves the result attachment, marks the
 * file completed and opens an email composer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Talteto.Shared.Controls.Overlays;
using Talteto.Shared.Helpers;
using ElroVo.Services.MIT.DownloadedFileService;
using ElroVo.ViewModels.MIT;
using ElroVo.ViewModels.MIT.CountingInfo;
using MvvmHelpers.Commands;
using Xamarin.Essentials;
using Xamarin.Forms;
using static ElroVo.Mappings.ViewModelExtensions;

namespace ElroVo.PageModels.MIT
{
    public class CountingListPageModel : BasePageModel
    {
        private readonly IMitFileService _fileService;
        private FileViewModel _fileViewModel;
        /// <summary>
        /// Flat list of all items across all locations, filled in Init. The three counters read it
        /// and fall back to 0 or false while it is null.
        /// </summary>
        private List<CountingProductModel> _products;
        private Overlay _dialogOverlay;
        private Overlay _warningDialogOverlay;
        private Overlay _secondaryDialogOverlay;
        private CountingListModel _countingListModel;

        public Overlay DialogOverlay
        {
            get => _dialogOverlay;
            set
            {
                if (Equals(_dialogOverlay, value))
                {
                    return;
                }

                _dialogOverlay = value;
                RaisePropertyChanged();
            }
        }

        public Overlay WarningDialogOverlay
        {
            get => _warningDialogOverlay;
            set
            {
                if (Equals(_warningDialogOverlay, value))
                {
                    return;
                }

                _warningDialogOverlay = value;
                RaisePropertyChanged();
            }
        }

        public Overlay SecondaryDialogOverlay
        {
            get => _secondaryDialogOverlay;
            set
            {
                if (Equals(_secondaryDialogOverlay, value))
                {
                    return;
                }

                _secondaryDialogOverlay = value;
                RaisePropertyChanged();
            }
        }

        public CountingListModel CountingListModel
        {
            get => _countingListModel;
            set
            {
                if (Equals(_countingListModel, value))
                {
                    return;
                }

                _countingListModel = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// A product counts once it is marked not found or at least one of its quantities is
        /// completed. Example: one product not found, one with one of two quantities completed and
        /// one with none gives 2.
        /// </summary>
        public int TotalCounted => _products?.Count(productModel => productModel.NotFound || productModel.Quantities.Any(quantity => quantity.IsCompleted)) ?? 0;

        public int Total => _products?.Count() ?? 0;

        /// <summary>
        /// Stricter than TotalCounted, because every quantity must be completed. With the example
        /// above this is false, since the second product still has an open quantity. All returns
        /// true on empty sequences, so a product with no quantities counts as finished, and so does
        /// an empty product list.
        /// </summary>
        public bool CanBeFinished => _products?.All(product => product.NotFound || product.Quantities.All(quantity => quantity.IsCompleted)) ?? false;

        public ICommand StartCommand { get; }
        public ICommand SelectItemCommand { get; }
        public ICommand CompleteCommand { get; }
        public ICommand ExportCommand { get; }
        public ICommand ContinueAnywayCommand { get; }
        public ICommand ReuseRecentCommand { get; }
        /// <summary>
        /// Init and Start set its state. It is More once the list is completed and Search while
        /// counting is in progress.
        /// </summary>
        public CountingSecondaryButtonViewModel SecondaryButtonViewModel { get; } = new CountingSecondaryButtonViewModel();

        public CountingListPageModel(IMitFileService fileService)
        {
            _fileService = fileService;

            StartCommand = new MvvmHelpers.Commands.Command(Start);
            SelectItemCommand = new MvvmHelpers.Commands.Command<CountingProductModel>(SelectItem);
            CompleteCommand = new MvvmHelpers.Commands.Command(Complete);
            ExportCommand = new MvvmHelpers.Commands.Command(Export);
            ContinueAnywayCommand = new MvvmHelpers.Commands.Command(ContinueAnyway);
            ReuseRecentCommand = new AsyncCommand(ReuseRecent);
            // SecondaryCommand is inherited and is pointed at HandleSecondaryButtonTap here.
            SecondaryCommand = new Xamarin.Forms.Command(HandleSecondaryButtonTap);
        }

        private void SelectItem(CountingProductModel product)
        {
            // Taps are ignored before Start and after completion.
            if (!CountingListModel.InProgress || CountingListModel.IsCompleted)
            {
                return;
            }

            // Passing a SelectProductViewModel instead of the bare list makes CountingPageModel
            // open at this product rather than at the first one.
            var selectViewModel = new SelectProductViewModel
            {
                CountingListModel = CountingListModel,
                SelectedProduct = product
            };

            this.PushPageModel<CountingPageModel>(selectViewModel);
        }

        private void Complete()
        {
            if (CanBeFinished)
            {
                ShowDialogOverlay();
            }
            else
            {
                ShowWarningDialogOverlay();
            }
        }

        private void Start()
        {
            // The flag is set on both the display model and the file view model, and the file is
            // stored. Init reads the flag back from the FileViewModel.
            CountingListModel.InProgress = true;
            _fileViewModel.InProgress = true;
            _fileService.Update(_fileViewModel);
            SecondaryButtonViewModel.SetState(CountingListSecondaryButtonState.Search);
            
            // Passing the bare list opens the counting page at the first product.
            this.PushPageModel<CountingPageModel>(CountingListModel);
        }

        private async void Export()
        {
            CloseOverlayCommand?.Execute(null);
            await ExportInner();
        }

        private void ContinueAnyway()
        {
            ShowDialogOverlay();
        }

        private async Task ReuseRecent()
        {
            // The same origin path is saved as a new file, and the app switches to the inventory
            // page with it. Nothing happens when the current application is not App.
            FileViewModel fileViewModel = await _fileService.SaveFile(_fileViewModel.OriginPath);
            if (Application.Current is App application)
            {
                application.SwitchTo<InventoryPageModel>(true, fileViewModel);
            }
        }

        private void HandleSecondaryButtonTap()
        {
            // Once the list is completed, the secondary button opens a dialog instead of the
            // product search.
            if (CountingListModel.IsCompleted)
            {
                ShowSecondaryDialogOverlay();
                return;
            }
            this.PushPageModel<ProductSearchPageModel>(CountingListModel);
        }

        private async Task ExportInner()
        {
            try
            {
                string attachmentFilePath = await PrepareFileBeforeSend();
                await Email.ComposeAsync(new EmailMessage
                {
                    Attachments = new List<EmailAttachment>()
                    {
                        new EmailAttachment(attachmentFilePath)
                    }
                });

                // Goes back with true only after the composer call returns. Any exception skips
                // this step and is reported instead.
                BackCommand?.Execute(true);
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
            }
        }

        /// <summary>
        /// Reports its own errors and returns an empty string when anything fails.
        /// </summary>
        private async Task<string> PrepareFileBeforeSend()
        {
            try
            {
                // The file is converted to a file model, then to a counting result, then to the
                // export list that is saved under the file's name.
                var attachment = _fileViewModel.ToFileModel().ToCountingListResult().ToExportList();

                string filePath = await _fileService.SaveAttachment(_fileViewModel.Name, attachment);

                // The file is marked completed only after the attachment has been saved, so a
                // failed save leaves the flag unchanged.
                _fileViewModel.IsCompleted = true;
                _fileService.Update(_fileViewModel);

                return filePath;
            }
            catch (Exception e)
            {
                _errorReportingService.ReportError(e);
            }

            return string.Empty;
        }

        private void ShowWarningDialogOverlay()
        {
            // These header, icon and animation settings are set before ShowOverlay, and only for
            // the warning.
            OverlayHeaderBackgroundColor = ResourceFinder.Get<Color>("pumpkin");
            OverlayIconBackgroundColor = ResourceFinder.Get<Color>("pumpkin");

            HasLightOverlayHeader = true;
            HasAnimatedIcon = true;
            
            OverlayAnimatedIcon = "exclamationmark.json";

            ShowOverlay(WarningDialogOverlay);
        }

        private void ShowDialogOverlay()
        {
            // The title is set before the overlay is shown.
            OverlayTitle = GetTranslationForKey("mit.inventory.complete.title");
            ShowOverlay(DialogOverlay);
        }

        private void ShowSecondaryDialogOverlay()
        {
            OverlayTitle = GetTranslationForKey("mit.inventory.secondarydialog.title");
            ShowOverlay(SecondaryDialogOverlay);
        }

        private void ContinuationAction(CountingProductModel model)
        {
            // Used by ReverseInit. It goes through SelectItem, so the in-progress and completed
            // checks still apply.
            SelectItem(model);
        }

        public override void Init(object initData)
        {
            base.Init(initData);
            if (initData is FileViewModel fileViewModel)
            {
                try
                {
                    _fileViewModel = fileViewModel;
                    CountingListModel countingListModel = fileViewModel.ToFileModel().ToCountingListModel();
                    CountingListModel = countingListModel;
                    // Items are flattened location by location, in the same order
                    // CountingPageModel uses for its positions.
                    _products = CountingListModel.Locations.SelectMany(location => location.Items).ToList();
                    CountingListModel.InProgress = fileViewModel.InProgress;
                    CountingListModel.IsCompleted = fileViewModel.IsCompleted;
                    
                    // Completed takes precedence over in progress. When neither flag is set, the
                    // button state is left as it was.
                    if (fileViewModel.IsCompleted)
                    {
                        SecondaryButtonViewModel.SetState(CountingListSecondaryButtonState.More);
                    }
                    else if (fileViewModel.InProgress)
                    {
                        SecondaryButtonViewModel.SetState(CountingListSecondaryButtonState.Search);
                    }
                }
                catch (Exception e)
                {
                    // A mapping failure is reported. Anything already assigned before the failure
                    // stays assigned.
                    _errorReportingService.ReportError(e);
                }
            }
        }

        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            base.ViewIsAppearing(sender, e);
            
            // Each time the view appears, Locations is reassigned to a new ObservableCollection
            // holding the same locations. The counters are raised by hand because they are
            // computed properties with no setters.
            CountingListModel.Locations = new System.Collections.ObjectModel.ObservableCollection<CountingLocationModel>(CountingListModel.Locations);
            RaisePropertyChanged(nameof(CanBeFinished));
            RaisePropertyChanged(nameof(TotalCounted));
            RaisePropertyChanged(nameof(Total));
        }

        protected override void SetupOverlays()
        {
            base.SetupOverlays();
            // Each overlay pairs a template with a content view, looked up by key in the current
            // page's resources.
            DialogOverlay = new Overlay
            {
                Template = new ControlTemplate(typeof(DefaultOverlayTemplate)),
                Content = ResourceFinder.GetLocalResource<View>(CurrentPage, "DialogOverlay"),
            };

            WarningDialogOverlay = new Overlay
            {
                Template = new ControlTemplate(typeof(IconOverlayTemplate)),
                Content = ResourceFinder.GetLocalResource<View>(CurrentPage, "WarningDialogOverlay"),
            };

            SecondaryDialogOverlay = new Overlay
            {
                Template = new ControlTemplate(typeof(DefaultOverlayTemplate)),
                Content = ResourceFinder.GetLocalResource<View>(CurrentPage, "SecondaryDialogOverlay"),
            };
        }

        protected override Task Back(object data)
        {
            // A back with no data returns the CountingListModel, so the previous page always
            // receives a value.
            if (data != null) return base.Back(data);
            return base.Back(CountingListModel);
        }

        public override async void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);
            if (returnedData is CountingProductModel model)
            {
                // A product returned from a pushed page is selected after a 100 ms delay, which
                // opens the counting page at that product.
                await Task
                    .Delay(TimeSpan.FromMilliseconds(100))
                    .ContinueWith(
                        arg => { ContinuationAction(model); });
            }
        }
    }
}
