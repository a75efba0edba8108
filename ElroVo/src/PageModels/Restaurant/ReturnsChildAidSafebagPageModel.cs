/*
 * Lists the customer return barcodes kept by ICustomerReturnService. Init loads them, and the
 * scanner page adds new ones. RemoveBarcodeCommand deletes one. After each service call, the list
 * the service returns is rebuilt into _barcodes. SearchText narrows what Barcodes shows. Every
 * service call runs through InvokeInBusy, which toggles IsBusy and turns failures into a reported
 * error and a generic message.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Talteto.Shared.Services.Restaurant.Interfaces;
using Xamarin.Forms.Internals;

namespace ElroVo.PageModels.Restaurant
{
    public class ReturnsChildAidSafebagPageModel : BasePageModel
    {
        private ObservableCollection<ViewModels.ReturnBarcodeViewModel> _barcodes = new ObservableCollection<ViewModels.ReturnBarcodeViewModel>();
        private string _searchText;
        private readonly ICustomerReturnService _customerReturnService;

        public string SearchText
        {
            get => _searchText;
            set
            {
                // Ordinal comparison, so a change of case alone still counts as a new search.
                if (String.Equals(_searchText, value, StringComparison.Ordinal)) return;

                _searchText = value;            
                RaisePropertyChanged();
                // Barcodes is computed from SearchText, so the bound list must refresh whenever
                // the text changes.
                RaisePropertyChanged(nameof(Barcodes));
            }
        }

        public ObservableCollection<ViewModels.ReturnBarcodeViewModel> Barcodes
        {
            // With no search text this is the backing collection itself. Otherwise each read
            // builds a new collection, so changes to a filtered result do not reach _barcodes.
            get => ApplyFilter(SearchText);
            set
            {
                if (Equals(_barcodes, value)) return;
                _barcodes = value;
                RaisePropertyChanged();
            }
        }

        public MvvmHelpers.Commands.Command<ViewModels.ReturnBarcodeViewModel> RemoveBarcodeCommand { get; }

        public MvvmHelpers.Commands.Command OpenScannerCommand { get; }

        public ReturnsChildAidSafebagPageModel(ICustomerReturnService customerReturnService)
        {
            RemoveBarcodeCommand = new MvvmHelpers.Commands.Command<ViewModels.ReturnBarcodeViewModel>(async arg => await RemoveBarcode(arg));
            OpenScannerCommand = new MvvmHelpers.Commands.Command(OpenScanner);
            _customerReturnService = customerReturnService;
        }

        private async Task RemoveBarcode(ViewModels.ReturnBarcodeViewModel item)
        {
            await InvokeInBusy(RemoveItem(item));
        }

        private async void OpenScanner(object obj)
        {
            // Barcodes here is the filtered view, so with search text set only the matching
            // barcodes are passed to the scanner.
            await PushPageModel<ScanCameraPageModel>(new ViewModels.ScanningViewModel
            {
                Barcodes = Barcodes.Select(x => new ViewModels.ScannedBarcodeItem(x.Barcode))
                    .ToList()
            }, false);
        }

        public override async void Init(object initData)
        {
            base.Init(initData);
            // The method is async void, so errors must not escape it; InvokeInBusy catches those
            // raised by LoadData.
            await InvokeInBusy(LoadData());
        }

        public override async void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);
            if (returnedData is ViewModels.ScanningViewModel model)
            {
                // Any other returned data, including null, leaves the list unchanged.
                await InvokeInBusy(AddBarcodes(model));
            }
        }

        private ObservableCollection<ViewModels.ReturnBarcodeViewModel> ApplyFilter(string filter)
        {
            if (string.IsNullOrEmpty(filter))
            {
                return _barcodes;
            }

            // Both sides are lowered the same way. Example: "AB12" becomes "ab12" and matches
            // "xAB12y". A null barcode never matches.
            var filterText = filter.ToLower();

            return new ObservableCollection<ViewModels.ReturnBarcodeViewModel>(_barcodes.Where(barcode => barcode.Barcode?.ToLower()?.Contains(filterText) == true));

        }

        private async Task RemoveItem(ViewModels.ReturnBarcodeViewModel item)
        {            
            // A barcode without an Id is not sent to the service and stays in the list. A null
            // result from the service empties the list, because ReloadList clears it first.
            if (item.Id.HasValue)
            {
                var returns = await _customerReturnService.RemoveCustomerReturn(item.Id.Value);
                ReloadList(returns);
            }            
        }

        private async Task LoadData()
        {
            var returns = await _customerReturnService.GetAllCustomerReturns();
            if (returns != null)
            {
                ReloadList(returns);
            }
        }

        private async Task AddBarcodes(ViewModels.ScanningViewModel model)
        {
            // Only items marked scanned are sent; with none, no request is made.
            var notes = model.Barcodes.Where(x => x.IsScanned);
            if (notes.Any())
            {
                var result = await _customerReturnService.CreateCustomerReturns(notes.Select(x => x.Barcode));
                // A refused request (null) leaves the list as it is, as LoadData does.
                if (result != null)
                    ReloadList(result);
            }
        }

        private void ReloadList(IEnumerable<Talteto.Models.Restaurant.Returns.CustomerReturn> customerReturns)
        {
            // Refilling in place keeps the instance that is bound while no filter is active. The
            // notification below refreshes a filtered view.
            _barcodes.Clear();
            customerReturns?.ForEach(item =>
            {
                _barcodes.Add(new ViewModels.ReturnBarcodeViewModel
                {
                    Barcode = item.Barcode,
                    Id = item.Id
                });
            });
            RaisePropertyChanged(nameof(Barcodes));
        }

        /// <summary>
        /// The caller has already started the task, so its work begins before IsBusy is set. Its
        /// exceptions surface at the await below.
        /// </summary>
        private async Task InvokeInBusy(Task func)
        {
            try
            {
                IsBusy = true;
                await func;
            }
            catch (Exception e)
            {
                _errorReportingService.ReportError(e);
                await ShowGenericErrorMessage();
            }
            finally
            {
                // The busy state is cleared after both success and failure.
                IsBusy = false;
            }            
        }
    }
}
