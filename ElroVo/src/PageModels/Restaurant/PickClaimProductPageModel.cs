/*
 * View model for choosing the product in a claim form, the step before choosing the claim type.
 * Init receives the Claim and loads every product with a positive individual or SU claim quantity
 * into a private search source. The bound Products list starts empty and is only filled by
 * searching with at least three characters, after a 1.5 second pause, with at most 50 results.
 * Picking a product stores it on the Claim, records a tracking event and pushes
 * PickClaimTypePageModel with the same Claim.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Talteto.Models.Restaurant.Claims;
using Talteto.Models.Shared.Products;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Services.Restaurant.Interfaces;
using MvvmHelpers;
using Xamarin.Forms;

namespace ElroVo.PageModels.Restaurant
{
    public class PickClaimProductPageModel : BasePageModel
    {
        public Claim Claim
        {
            get => Claim1;
            set
            {
                if (Equals(Claim1, value)) return;
                Claim1 = value;
                RaisePropertyChanged(nameof(Claim));
            }
        }

        /// <summary>
        /// Reflects the bound, filtered Products, not the loaded source list.
        /// </summary>
        public bool HasData => Products.Any();

        public ObservableRangeCollection<Product> Products
        {
            get => _products1;
            set
            {
                if (Equals(_products1, value)) return;
                _products1 = value;
                RaisePropertyChanged(nameof(HasData));
                RaisePropertyChanged(nameof(Products));
            }
        }

        public ICommand PickProductCommand
        {
            get => _pickProductCommand1;
            set
            {
                if (Equals(_pickProductCommand1, value)) return;
                _pickProductCommand1 = value;
                RaisePropertyChanged(nameof(PickProductCommand));
            }
        }

        IProductService _productService;
        string _searchString;
        readonly ObservableRangeCollection<Product> _products = new ObservableRangeCollection<Product>();

        public PickClaimProductPageModel(IProductService productService) 
        {
            _productService = productService;

            // Relies on Init having set Claim; the selected product is written into it before it
            // is passed on.
            PickProductCommand = new Command<Product>(async (x) =>
            {
                if (x is null) return;

                Claim.Product = x;

                _trackerService.TrackEvent("claim form", "choose product", $"{x.SuKey} - {x.LongDescr}");
                await PushPageModel<PickClaimTypePageModel>(Claim);
            });
        }

        public override void Init(object initData)
        {
            base.Init(initData);

            if (initData is Claim claim)
            {
                Claim = claim;
                // Starts the load without waiting (async void), so Init returns before products
                // arrive.
                LoadInitialProducts();
            }
        }

        /// <summary>
        /// Fills only _products, the search source; Products stays empty until SearchText triggers
        /// a filter. Failures are sent to the error reporting service and clear IsLoading.
        /// </summary>
        private async void LoadInitialProducts()
        {
            try
            {
                IsLoading = true;

                //Only products whose MaxSuClaimQty or MaxIndClaimQty is above 0
                var list = await _productService.GetAllProducts();
                list = list.Where(x => x.MaxIndClaimQty > 0 || x.MaxSuClaimQty > 0).ToList();
                _products.ReplaceRange(list);
                IsLoading = false;
                RaisePropertyChanged(nameof(HasData));
            }
            catch (Exception e)
            {
                _errorReportingService.ReportError(e);
                IsLoading = false;
            }
        }

        private async Task FilterAsync()
        {
            IsBusy = true;

            // Cancels the previous pending delay, so only the last change within 1.5 s reaches the
            // continuation. Cancelled runs skip it because of OnlyOnRanToCompletion.
            Interlocked.Exchange(ref throttleCts, new CancellationTokenSource()).Cancel();
            await Task.Delay(TimeSpan.FromMilliseconds(_validationDelay), throttleCts.Token)
                .ContinueWith(t =>
                {
                    try
                    {
                        // Matches LongDescr or SuKey case-insensitively, and DisplaySuKey only
                        // when it has a value. Results are ordered by SuKey, then capped, so 120
                        // matches show the first 50 by SuKey.
                        var results = _products.Where(x =>
                            x.LongDescr.ToLowerInvariant().Contains(_searchString.ToLowerInvariant()) ||
                            x.SuKey.ToLowerInvariant().Contains(_searchString.ToLowerInvariant()) ||
                            (!String.IsNullOrEmpty(x.DisplaySuKey) && x.DisplaySuKey.ToLowerInvariant().Contains(_searchString.ToLowerInvariant())))
                            .OrderBy(x => x.SuKey);
                        // Assigning through the setter raises both HasData and Products.
                        Products = new ObservableRangeCollection<Product>(results.Take(_maxItemsInList).ToList());
                        RaisePropertyChanged(nameof(HasData));
                    }
                    finally
                    {
                        IsBusy = false;
                    }
                }, CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.FromCurrentSynchronizationContext()).ConfigureAwait(false);
        }

        /// <summary>
        /// Same three-field test that FilterAsync applies inline.
        /// </summary>
        private bool SearchFilter(Product x)
        {
            return x.LongDescr.ToLowerInvariant().Contains(_searchString.ToLowerInvariant()) ||
                   x.SuKey.ToLowerInvariant().Contains(_searchString.ToLowerInvariant()) ||
                   (!String.IsNullOrEmpty(x.DisplaySuKey) && x.DisplaySuKey.ToLowerInvariant().Contains(_searchString.ToLowerInvariant()));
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

                // Null becomes an empty string, which then falls into the short-text branch.
                _searchString = value ?? string.Empty;
                // Under three characters the list is cleared at once, without waiting or
                // filtering. For example, "ab" empties the list, while "abc" starts the delayed
                // filter.
                if (_searchString.Length < 3)
                {
                    Products = new ObservableRangeCollection<Product>();
                } else
                {
                    FilterAsync();
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Delay in milliseconds after the last qualifying change before the filter runs.
        /// </summary>
        const int _validationDelay = 1500; //1.5s
        /// <summary>
        /// Upper bound on how many matches the bound list shows.
        /// </summary>
        const int _maxItemsInList = 50;
        /// <summary>
        /// Replaced on every FilterAsync call so an older pending delay can be cancelled.
        /// </summary>
        CancellationTokenSource throttleCts = new CancellationTokenSource();

        Claim Claim1;

        ObservableRangeCollection<Product> _products1 = new ObservableRangeCollection<Product>();
        ICommand _pickProductCommand1;
    }
}
