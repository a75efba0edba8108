using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Talteto.Models.Enums;
using Talteto.Models.Restaurant.Claims;
using Talteto.Models.Shared.BusinessChangelogs;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Services.Restaurant.Interfaces;
using Xamarin.Forms.Internals;

namespace ElroVo.PageModels.Restaurant
{
    public class ReadClaimPageModel : BasePageModel
    {
        private readonly IClaimService _claimService;
        private readonly IBusinessChangeLogService _changeLogService;
        private int _id;
        private Claim _claim = new Claim();
        private string _title;
        private TitleBarMode _titleBarMode;
        private ObservableCollection<BusinessChangelogItem> _changeLog = new ObservableCollection<BusinessChangelogItem>();
        private bool _isLoadingChangeLog;

        public ReadClaimPageModel(
            IClaimService claimService,
            IBusinessChangeLogService changeLogService)
        {
            _claimService = claimService;
            _changeLogService = changeLogService;
        }

        public Claim Claim
        {
            get => _claim;
            set
            {
                if (Equals(_claim, value)) return;
                _claim = value;
                RaisePropertyChanged();
            }
        }

        public string Title
        {
            get => _title;
            set
            {
                if (String.Equals(_title, value, StringComparison.Ordinal)) return;

                _title = value;
                RaisePropertyChanged();
            }
        }

        public TitleBarMode TitleBarMode
        {
            get => _titleBarMode;
            set
            {
                if (_titleBarMode == value) return;
                _titleBarMode = value;
                RaisePropertyChanged();
            }
        }

        public ObservableCollection<BusinessChangelogItem> ChangeLog
        {
            get => _changeLog;
            set
            {
                if (Equals(_changeLog, value)) return;
                _changeLog = value;
                RaisePropertyChanged("ShowChangeLog");
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Reads Count, so it is re-raised only when the collection is replaced or the loading flag
        /// changes. Adding to the existing collection does not refresh it.
        /// </summary>
        public bool ShowChangeLog => ChangeLog.Count > 0 && !IsLoadingChangeLog;

        public bool IsLoadingChangeLog
        {
            get => _isLoadingChangeLog;
            set
            {
                if (_isLoadingChangeLog == value) return;
                _isLoadingChangeLog = value;
                RaisePropertyChanged("ShowChangeLog");
                RaisePropertyChanged();
            }
        }

        public override async void Init(object initData)
        {
            base.Init(initData);

            if (initData is Talteto.Models.Restaurant.Claims.Claim claim)
            {
                _id = claim.ClaimId;
                // The claim and its change log load concurrently. Nothing loads unless initData is
                // a Claim.
                await Task.WhenAll(LoadClaim(),LoadChangeLog());
            }
        }

        public async Task LoadClaim()
        {
            IsLoading = true;
            // Optimistic while fetching; reset to false below when the service returns no claim,
            // meaning ClaimId of zero or less.
            HasCachedData = true;

            var claim = await _claimService.GetClaim(_id, true);
            if (claim.ClaimId > 0)
            {
                // Order matters: empty specifications are dropped before empty groups, so a group
                // whose values are all blank disappears entirely. A null group key would throw on
                // ToUpperInvariant.
                claim.SpecificationGroups.RemoveAll(x =>
                    x.SpecificationGroupKey.ToUpperInvariant() == "QUANTITY" ||
                    x.SpecificationGroupKey.ToUpperInvariant() == "DELIVERY");

                claim.SpecificationGroups.ForEach(x => { x.ClaimSpecifications.RemoveAll(y => String.IsNullOrEmpty(y.SpecificationValue)); });

                claim.SpecificationGroups.RemoveAll(x => x.ClaimSpecifications.Count == 0);

                // The BBDATE group is hidden only when the product reports a nonzero remaining
                // best-before day count; a null or zero count keeps it.
                if (claim.SpecificationGroups.Any(x => x.SpecificationGroupKey.ToUpperInvariant() == "BBDATE")
                    && claim.Product?.RemainBbdDays != null && claim.Product?.RemainBbdDays != 0)
                {
                    claim.SpecificationGroups.Remove(
                        claim.SpecificationGroups.FirstOrDefault(x =>
                            x.SpecificationGroupKey.ToUpperInvariant() == "BBDATE"));
                }                

                // Runs only when more than one ADDPICTURE exists across all groups. The keep flag
                // resets per group, so each group keeps its first ADDPICTURE and loses the rest.
                // Example: group A with 2 and group B with 1 gives 3 in total; A drops its second
                // and B keeps its only one.
                if (claim.SpecificationGroups.SelectMany(x => x.ClaimSpecifications).Count(x => x.SpecificationKey.ToUpperInvariant() == "ADDPICTURE") > 1)
                {
                    foreach (var group in claim.SpecificationGroups)
                    {
                        var keep = true;

                        // Removals are collected first and applied after the loop, because
                        // removing from the list while enumerating it throws
                        // InvalidOperationException.
                        var filtered = new List<ClaimSpecification>();

                        foreach (var specification in group.ClaimSpecifications)
                        {
                            if (specification.SpecificationKey.ToUpperInvariant() == "ADDPICTURE" && keep)
                            {
                                keep = false;
                                continue;
                            }

                            if (specification.SpecificationKey.ToUpperInvariant() == "ADDPICTURE")
                            {
                                filtered.Add(specification);
                            }
                        }

                        if (filtered.Count > 0)
                        {
                            foreach (var specification in filtered)
                            {
                                group.ClaimSpecifications.Remove(specification);
                            }
                        }
                    }
                }

                HasCachedData = true;
                Claim = claim;
            }
            else
            {
                HasCachedData = false;
            }

            // An id above zero gives a title such as "#42". Otherwise the title comes from the
            // claim type.
            Title = _id > 0
                ? $"#{_id}"
                : (claim.IsProductClaim
                    ? GetTranslationForKey("readclaim.page.productclaimtitle.label")
                    : GetTranslationForKey("readclaim.page.serviceclaimtitle.label"));
            TitleBarMode = _id > 0 ? TitleBarMode.Close : TitleBarMode.Back;
            IsLoading = false;
        }

        private async Task LoadChangeLog()
        {
            try
            {
                IsLoadingChangeLog = true;
                RaisePropertyChanged("ShowChangeLog");
                var changeLog = await _changeLogService.GetBusinessChangeLog(_id.ToString(), "CUSTCLAIM");
                // Sorted newest first, so the last entry is the oldest. That oldest entry is the
                // one flagged IsFirst.
                changeLog = changeLog.OrderByDescending(x => x.DateGenerated).ToList();
                var last = changeLog.LastOrDefault();
                if (last != null)
                {
                    last.IsFirst = true;
                }
                ChangeLog = new ObservableCollection<BusinessChangelogItem>(changeLog);
            }
            finally
            {
                IsLoadingChangeLog = false;
                RaisePropertyChanged("ShowChangeLog");
            }            
        }

        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            base.ViewIsAppearing(sender, e);
            // Paired with the unsubscribe on disappearing, so the handler is attached at most once
            // while the page is visible. A restored connection reloads only the claim, not the
            // change log.
            ConnectionRestored += ClaimsPageModel_ConnectionRestored;
        }        

        protected override void ViewIsDisappearing(object sender, EventArgs e)
        {
            base.ViewIsDisappearing(sender, e);
            ConnectionRestored -= ClaimsPageModel_ConnectionRestored;
        }

        protected async void ClaimsPageModel_ConnectionRestored(object sender, EventArgs e)
        {
            await LoadClaim();
        }
    }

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
                if (String.Equals(_searchText, value, StringComparison.Ordinal)) return;

                _searchText = value;            
                RaisePropertyChanged();
                // Raised so the bound list re-reads the getter and applies the new filter.
                RaisePropertyChanged(nameof(Barcodes));
            }
        }

        public ObservableCollection<ViewModels.ReturnBarcodeViewModel> Barcodes
        {
            // An empty search returns the backing collection itself. Any other search returns a
            // new filtered copy on each read, so changes to that copy never reach _barcodes.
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
            // Receives the list as currently read through Barcodes, which is the filtered view
            // when a search is active.
            await PushPageModel<ScanCameraPageModel>(new ViewModels.ScanningViewModel
            {
                Barcodes = Barcodes.Select(x => new ViewModels.ScannedBarcodeItem(x.Barcode))
                    .ToList()
            }, false);
        }

        public override async void Init(object initData)
        {
            base.Init(initData);
            await InvokeInBusy(LoadData());
        }

        public override async void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);
            if (returnedData is ViewModels.ScanningViewModel model)
            {
                await InvokeInBusy(AddBarcodes(model));
            }
        }

        private ObservableCollection<ViewModels.ReturnBarcodeViewModel> ApplyFilter(string filter)
        {
            if (string.IsNullOrEmpty(filter))
            {
                return _barcodes;
            }

            var filterText = filter.ToLower();

            // Matching lowercases both sides. Barcodes with a null value never match a non-empty
            // search.
            return new ObservableCollection<ViewModels.ReturnBarcodeViewModel>(_barcodes.Where(barcode => barcode.Barcode?.ToLower()?.Contains(filterText) == true));

        }

        private async Task RemoveItem(ViewModels.ReturnBarcodeViewModel item)
        {            
            // Items without an Id are ignored and no service call is made. The service returns the
            // updated list, which replaces the local one.
            if (item.Id.HasValue)
            {
                var returns = await _customerReturnService.RemoveCustomerReturn(item.Id.Value);
                ReloadList(returns);
            }            
        }

        private async Task LoadData()
        {
            var returns = await _customerReturnService.GetAllCustomerReturns();
            // A null result leaves the current list as it is, whereas ReloadList would clear it.
            if (returns != null)
            {
                ReloadList(returns);
            }
        }

        private async Task AddBarcodes(ViewModels.ScanningViewModel model)
        {
            // Only scanned items are sent. When none are scanned, the service is not called and
            // the list stays unchanged.
            var notes = model.Barcodes.Where(x => x.IsScanned);
            if (notes.Any())
            {
                var result = await _customerReturnService.CreateCustomerReturns(notes.Select(x => x.Barcode));
                ReloadList(result);                
            }
        }

        private void ReloadList(IEnumerable<Talteto.Models.Restaurant.Returns.CustomerReturn> customerReturns)
        {
            // Passing null clears the list without adding anything.
            _barcodes.Clear();
            customerReturns?.ForEach(item =>
            {
                _barcodes.Add(new ViewModels.ReturnBarcodeViewModel
                {
                    Barcode = item.Barcode,
                    Id = item.Id
                });
            });
            // Raised so filtered copies handed out by the getter are rebuilt from the new
            // contents.
            RaisePropertyChanged(nameof(Barcodes));
        }

        /// <summary>
        /// The task is already running when it arrives, so work begins before IsBusy is set. Its
        /// exceptions surface at the await, where they are reported and a generic error is shown.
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
                IsBusy = false;
            }            
        }
    }

    public class ReturnsDetailFilterPageModel : BasePageModel
    {
        private ViewModels.Filters.ReturnsLineFilterViewModel _filter = new ViewModels.Filters.ReturnsLineFilterViewModel();
        private ObservableCollection<Talteto.Shared.Controls.SortOption> _sortOptions;
        private System.Windows.Input.ICommand _searchCommand;

        public ReturnsDetailFilterPageModel()
        {
            SecondaryCommand = new MvvmHelpers.Commands.Command(ResetFilter);
            SearchCommand = new MvvmHelpers.Commands.Command(async x => await Search());
        }

        public ViewModels.Filters.ReturnsLineFilterViewModel Filter
        {
            get => _filter;
            set
            {
                if (Equals(_filter, value)) return;
                _filter = value;
                RaisePropertyChanged();
            }
        }
        
        public ObservableCollection<Talteto.Shared.Controls.SortOption> SortOptions
        {
            get => _sortOptions;
            set
            {
                if (Equals(_sortOptions, value)) return;
                _sortOptions = value;
                RaisePropertyChanged();
            }
        }

        public System.Windows.Input.ICommand SearchCommand
        {
            get => _searchCommand;
            set
            {
                if (Equals(_searchCommand, value)) return;
                _searchCommand = value;
                RaisePropertyChanged();
            }
        }

        public override void Init(object initData)
        {
            base.Init(initData);
            if (initData is ViewModels.Filters.ReturnsLineFilterViewModel filter)
            {
                // Works on a copy, including a new PromoReturn list, so edits here do not touch
                // the caller's filter unless Search returns it. A null PromoReturn makes the List
                // constructor throw ArgumentNullException.
                Filter = new ViewModels.Filters.ReturnsLineFilterViewModel()
                {
                    PromoReturn = new List<Talteto.Models.Restaurant.Returns.PromoReturnLine>(filter.PromoReturn),
                    SearchString = filter.SearchString,
                    SortDirection = filter.SortDirection,
                    SortField = filter.SortField
                };

                SortOptions = new ObservableCollection<Talteto.Shared.Controls.SortOption>();
                // One option is created per enum value. Only the field currently sorted on carries
                // the direction; the others get None. Example: Market uses the key
                // "returnsdetailfilter.field.market.label".
                foreach (var option in (Talteto.Models.Enums.ReturnsSortOption[]) Enum.GetValues(typeof(Talteto.Models.Enums.ReturnsSortOption)))
                {
                    SortOptions.Add(
                        new Talteto.Shared.Controls.SortOption(
                            option,
                            GetTranslationForKey($"returnsdetailfilter.field.{option.ToString().ToLowerInvariant()}.label"),
                            option == filter.SortField ? filter.SortDirection : Talteto.Models.Enums.SortDirection.None)
                        );
                }
            }
        }

        private void ResetFilter()
        {
            // Keeps the same PromoReturn list rather than copying it, clears the search string,
            // and resets sorting to Market ascending.
            Filter = new ViewModels.Filters.ReturnsLineFilterViewModel()
            {
                PromoReturn = Filter.PromoReturn,
                SortDirection = Talteto.Models.Enums.SortDirection.Ascending,
                SortField = Talteto.Models.Enums.ReturnsSortOption.Market
            };
            RaisePropertyChanged(nameof(Filter));
        }

        private async Task Search()
        {
            await PopPageModel(Filter, true);
        }

        protected override async Task Back(object data)
        {
            // Pops with null, so the caller can tell a cancelled filter from a returned one.
            await PopPageModel(null, true);
        }
    }
}
