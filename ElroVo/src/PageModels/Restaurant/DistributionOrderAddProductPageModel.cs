/*
 * Lists the products that can be added to one distribution order and lets the user search and pick
 * one. Init parses the order id, loads candidates from the order service into a master list, and
 * Filter copies the matching, SuKey-sorted subset into Products. Non-empty search text is
 * debounced through a replaceable CancellationTokenSource. Picking pushes the detail page for that
 * candidate. A true result from that page marks changes and reloads, and Back passes the changes
 * flag on. Reconnecting while the page is visible also reloads.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Talteto.Models.Restaurant.Orders;
using Talteto.Shared.Services.Restaurant.Interfaces;
using ElroVo.ViewModels;
using MvvmHelpers;
using Xamarin.Forms;

namespace ElroVo.PageModels.Restaurant
{
    public class DistributionOrderAddProductPageModel : BasePageModel
    {

        private readonly IOrderService _orderService;
        private DistributionOrderDetailViewModel _details;

        /// <summary>
        /// The full loaded list. Products holds only the filtered copy that the view shows.
        /// </summary>
        private readonly ObservableRangeCollection<DistributionOrderLineCandidate> _products =
           new ObservableRangeCollection<DistributionOrderLineCandidate>();

        private string _searchString = string.Empty;
        /// <summary>
        /// Set once any detail page reports a successful add, and passed back to the caller on
        /// Back.
        /// </summary>
        private bool _changesMade = false;
        /// <summary>
        /// Replaced on every non-empty keystroke so the previous pending delay can be cancelled.
        /// </summary>
        private CancellationTokenSource throttleCts = new CancellationTokenSource();
        /// <summary>
        /// Counts the filtered list, so it is false both before loading and when the search matches
        /// nothing.
        /// </summary>
        public bool HasData
        {
            get
            {
                return Products.Any();
            }
        }
        public ObservableRangeCollection<DistributionOrderLineCandidate> Products
        {
            get
            {
                return _displayedProducts;
            }
            set
            {
                if (Equals(_displayedProducts, value))
                {
                    return;
                }

                _displayedProducts = value;
                RaisePropertyChanged(nameof(HasData));
                RaisePropertyChanged(nameof(Products));
            }
        }
        public ICommand PickProductCommand
        {
            get
            {
                return _pickProductCommand;
            }
            set
            {
                if (Equals(_pickProductCommand, value))
                {
                    return;
                }

                _pickProductCommand = value;
                RaisePropertyChanged(nameof(PickProductCommand));
            }
        }

        public string SearchText
        {
            get => _searchString;
            set
            {
                if (_searchString == value)
                {
                    return;
                }
                // A null search value is stored as empty. Clearing the text filters at once with
                // no delay.
                _searchString = value ?? string.Empty;
                // if there is no string don't filter on timer
                if (string.IsNullOrEmpty(_searchString))
                {
                    Filter();
                }
                else
                {
                    // Not awaited: the setter returns immediately and Filter runs later on the UI
                    // context.
                    FilterThrottleAsync();
                }
                RaisePropertyChanged(nameof(SearchText));
            }
        }

        private ObservableRangeCollection<DistributionOrderLineCandidate> _displayedProducts = new ObservableRangeCollection<DistributionOrderLineCandidate>();
        private ICommand _pickProductCommand;




        public DistributionOrderAddProductPageModel(IOrderService orderService)
        {
            _orderService = orderService;
            PickProductCommand = new Command<DistributionOrderLineCandidate>(async (DistributionOrderLineCandidate x) => await PickProduct(x));
        }

        public override void Init(object initData)
        {
            base.Init(initData);
            if (initData is DistributionOrderDetailViewModel details)
            {
                _details = details;
                // A non-numeric OrderId loads nothing and leaves the list empty.
                if (int.TryParse(details.OrderId, out var distOrdId))
                {
                    LoadInitialDistOrdProducts(distOrdId, details.CustomerOrderGroupKey);
                }
            }
        }

        public override void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);
            // The detail page pops with true only after a successful add.
            if (returnedData is bool && (bool)returnedData == true)
            {
                _changesMade = true;
                if (int.TryParse(_details.OrderId, out var distOrdId))
                {
                    LoadInitialDistOrdProducts(distOrdId, _details.CustomerOrderGroupKey);
                }
            }
        }

        /// <summary>
        /// Whatever data arrives is replaced by the changes flag, so the caller learns whether
        /// anything was added.
        /// </summary>
        protected override Task Back(object data)
        {
            return base.Back(_changesMade);
        }

        /// <summary>
        /// Errors are caught here because async void callers cannot observe them. IsLoading is
        /// cleared on both paths.
        /// </summary>
        private async void LoadInitialDistOrdProducts(int distOrdId, string grpKey)
        {
            try
            {
                IsLoadingText = GetTranslationForKey("distributionorderaddproduct.info.loadingproducts.label");
                IsLoading = true;
                var products = await _orderService.GetAvailableDistOrdProducts(distOrdId, grpKey);
                _products.ReplaceRange(products);
                Filter();
                RaisePropertyChanged(nameof(HasData));
                IsLoading = false;
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
                IsLoading = false;
            }
        }

        private async Task FilterThrottleAsync()
        {
            IsBusy = true;
            // Swaps in a fresh source and cancels the old one. If the user types "a" then "b"
            // within 1500 ms, the delay for "a" is cancelled and its continuation skipped, so
            // Filter runs once, 1500 ms after "b".
            Interlocked.Exchange(
                ref throttleCts,
                new CancellationTokenSource()).Cancel();

            // Reads the new token after the swap. The continuation runs only if the delay
            // completes, and it runs on the captured UI context so Products is changed on that
            // thread.
            await Task.Delay(TimeSpan.FromMilliseconds(1500), throttleCts.Token)
                .ContinueWith(
                    _ =>
                    {
                        Filter();
                    },
                    CancellationToken.None,
                    TaskContinuationOptions.OnlyOnRanToCompletion,
                    TaskScheduler.FromCurrentSynchronizationContext())
                .ConfigureAwait(false);
        }

        private void Filter()
        {
            try
            {
                // Case-insensitive substring match on LongDescr, SuKey and, when present,
                // DisplaySuKey. An empty search string is contained in every string, so it keeps
                // all products.
                var filteredData = _products.Where(
                                                x => x.LongDescr.ToLowerInvariant().Contains(_searchString.ToLowerInvariant())
                                                    || x.SuKey.ToLowerInvariant().Contains(
                                                        _searchString.ToLowerInvariant())
                                                    || (!string.IsNullOrEmpty(x.DisplaySuKey)
                                                        && x.DisplaySuKey.ToLowerInvariant().Contains(
                                                            _searchString.ToLowerInvariant())));
                filteredData = filteredData.OrderBy(
                                                x => x.SuKey);

                // A new collection is assigned rather than edited in place, which makes the
                // Products setter raise its change notifications.
                Products = new ObservableRangeCollection<DistributionOrderLineCandidate>(filteredData);
                RaisePropertyChanged(nameof(HasData));
            }
            finally
            {
                // Also ends the busy state that FilterThrottleAsync turned on.
                IsBusy = false;
            }
        }

        private async Task PickProduct(DistributionOrderLineCandidate product)
        {
            if (product is not null)
            {
                await PushPageModel<DistributionOrderAddProductDetailPageModel>(product);
            }
        }

        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            base.ViewIsAppearing(sender, e);
            // Paired with the removal on disappearing, so reloads on reconnect happen only while
            // this page is visible and the handler is not attached twice.
            ConnectionRestored += DistributionOrderAddProductPageModel_ConnectionRestored;
        }

        protected override void ViewIsDisappearing(object sender, EventArgs e)
        {
            base.ViewIsDisappearing(sender, e);
            ConnectionRestored -= DistributionOrderAddProductPageModel_ConnectionRestored;
        }

        /// <summary>
        /// Reloads using the details stored by Init.
        /// </summary>
        protected void DistributionOrderAddProductPageModel_ConnectionRestored(object sender, EventArgs e)
        {
            if (int.TryParse(_details.OrderId, out var distOrdId))
            {
                LoadInitialDistOrdProducts(distOrdId, _details.CustomerOrderGroupKey);
            }
        }
    }
}
