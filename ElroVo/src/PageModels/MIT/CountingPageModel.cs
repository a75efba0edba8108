/*
 * Counts a list's products one at a time. Init flattens the list's location items into
 * _countingList and shows either the first product or a chosen one. _localPosition indexes that
 * list and drives Current and the move flags. Each quantity edit or not-found mark is written to
 * the matching stored file, and the counted total is recomputed. A product returned by a later
 * page, such as the search page opened by the secondary button, is located and shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Talteto.Models.MIT;
using Talteto.Shared.Interfaces;
using ElroVo.Services.MIT.DownloadedFileService;
using ElroVo.ViewModels.MIT;
using ElroVo.ViewModels.MIT.CountingInfo;
using MvvmHelpers.Commands;
using static ElroVo.Mappings.ViewModelExtensions;

namespace ElroVo.PageModels.MIT
{
    public class CountingPageModel : BasePageModel
    {
        private readonly IMitFileService _fileService;
        private readonly IForceKeyboardDismissalService _keyboardDismissalService;

        /// <summary>
        /// Index of Current in _countingList, starting at 0. ShowFoundProduct sets it to -1 when
        /// nothing matches; Current then becomes null, CanMoveBackward is false and CanMoveForward
        /// is true when Total is above 0.
        /// </summary>
        private int _localPosition;
        private int _totalCounted;
        private List<CountingProductModel> _countingList = new List<CountingProductModel>();
        private CountingListModel _countingListModel;
        private CountingProductModel _current;

        public int TotalCounted
        {
            get => _totalCounted;
            set
            {
                if (_totalCounted == value)
                {
                    return;
                }

                _totalCounted = value;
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

        public CountingProductModel Current
        {
            get => _current;
            set
            {
                if (Equals(_current, value))
                {
                    return;
                }

                _current = value;
                // The move flags depend on _localPosition, which callers update before assigning
                // Current, so they are re-raised here.
                RaisePropertyChanged(nameof(CanMoveForward));
                RaisePropertyChanged(nameof(CanMoveBackward));
                RaisePropertyChanged();
            }
        }

        public int Total => _countingList.Count;

        /// <summary>
        /// Example: with Total 5 and position 4, 5 &lt; 5 is false, so the last item cannot move
        /// forward.
        /// </summary>
        public bool CanMoveForward => _localPosition + 1 < Total;

        public bool CanMoveBackward => _localPosition > 0;
        public ICommand MoveBackCommand { get; }
        public ICommand MoveForwardCommand { get; }
        public ICommand UpdateValueCommand { get; }
        public ICommand MarkAsNotFoundCommand { get; }

        public CountingPageModel(IMitFileService fileService)
        {
            _fileService = fileService;
            _keyboardDismissalService = Xamarin.Forms.DependencyService.Get<IForceKeyboardDismissalService>();

            SecondaryCommand = new Command(ShowFilter);
            
            MoveBackCommand = new Command(MoveBack);
            MoveForwardCommand = new Command(MoveForward);
            UpdateValueCommand = new AsyncCommand<Quantity>(UpdateFileData);
            MarkAsNotFoundCommand = new Command(MarkAsNotFound);
        }
        
        private void ShowFilter()
        {
            this.PushPageModel<ProductSearchPageModel>(CountingListModel);
        }

        private void MoveBack()
        {
            _keyboardDismissalService.DismissKeyboard();

            // The keyboard is dismissed even when no move happens. The pre-decrement updates the
            // position before the lookup, so position 2 becomes 1 and shows item 1.
            if (_localPosition == 0) return;

            Current = _countingList?.ElementAtOrDefault(--_localPosition);
            // Raised again even when the setter skipped an equal item.
            RaisePropertyChanged(nameof(Current));
        }

        private void MoveForward()
        {
            _keyboardDismissalService.DismissKeyboard();
            
            // Stops at the last index. With an empty list, Total - 1 is -1, so 0 >= -1 returns
            // early.
            if (_localPosition >= Total - 1) return;

            Current = _countingList?.ElementAtOrDefault(++_localPosition);
            RaisePropertyChanged(nameof(Current));
        }

        private Task UpdateFileData(Quantity quantity = null)
        {
            if (quantity != null)
            {
                // A quantity is completed exactly when it has a value, so clearing the value
                // un-completes it.
                quantity.IsCompleted = quantity.Value != null;
            }

            // The stored file is the first one whose Name equals the list's name. The quantity is
            // null when called from MarkAsNotFound.
            FileModel fileModel = _fileService.All().FirstOrDefault(x => x.Name == CountingListModel.Name);
            _fileService.Update(fileModel, Current, quantity);
            RaisePropertyChanged(nameof(Current));
            SetTotalCountedItems();
            // The work is synchronous and is wrapped in a completed task for AsyncCommand.
            return Task.CompletedTask;
        }

        private void MarkAsNotFound()
        {
            Current.NotFound = true;
            // Called without a quantity, so only the product's not-found state is stored and the
            // total recounted.
            UpdateFileData();
        }

        private void SetTotalCountedItems()
        {
            // Uses the same rule as the list page: a product counts once it is not found or has
            // any completed quantity.
            TotalCounted =
                _countingList?.Count(productModel => productModel.NotFound || productModel.Quantities.Any(quantity => quantity.IsCompleted)) ?? 0;
        }

        private void PrepareListModel(CountingListModel countingListModel)
        {
            CountingListModel = countingListModel;
            _countingList = CountingListModel.Locations
                .SelectMany(loc => loc.Items)
                .ToList();
        }

        private void ShowFoundProduct(CountingProductModel model)
        {
            try
            {
                // Matches on name, PosRefId and warehouse id. Two missing warehouses compare
                // equal, and no match yields -1.
                int toShowPosition = _countingList.FindIndex(item =>
                    item.Name == model.Name && item.PosRefId == model.PosRefId &&
                    item.Warehouse?.Id == model.Warehouse?.Id);
                _localPosition = toShowPosition;
                PresentProduct(toShowPosition);
            }
            catch (Exception e)
            {
                _errorReportingService.ReportError(e);
            }
        }

        private void PresentProduct(int position)
        {
            Current = _countingList.ElementAtOrDefault(position);
        }

        public override void Init(object initData)
        {
            base.Init(initData);

            switch (initData)
            {
                case CountingListModel countingListModel:
                    PrepareListModel(countingListModel);
                    // _localPosition is still 0 on a new instance, so the first product is shown.
                    PresentProduct(_localPosition);
                    break;
                case SelectProductViewModel selectProductViewModel:
                    PrepareListModel(selectProductViewModel.CountingListModel);
                    ShowFoundProduct(selectProductViewModel.SelectedProduct);
                    break;
            }

            // Runs for any init data. When neither case matched, it counts over the initial empty
            // list and gives 0.
            SetTotalCountedItems();
        }

        public override void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);
            if (returnedData is CountingProductModel model)
            {
                ShowFoundProduct(model);
            }
        }
    }
}
