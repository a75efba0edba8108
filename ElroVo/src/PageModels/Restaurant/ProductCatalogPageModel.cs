/*
 * Runs a paged, searchable product catalog in which each row can be ordered straight into a
 * shopping basket. LoadProducts fetches the orderable assortment and the basket, ApplyFilter
 * narrows and sorts it, and PopulateProducts turns one page at a time into row view models that
 * carry the basket version and quantity limits. Tapped quantity changes restart a two-second timer
 * per row, and typed quantities save at once; both paths end in ChangeBasket, which adds, updates
 * or removes the line and copies the returned totals. _basketItems and BasketTotals hold a local
 * copy of the basket that the three Handle methods keep in step, and ReverseInit applies data
 * handed back by other pages. Search typing is throttled the same way, with a 1.5-second delay
 * before the list is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using FormsToolkit;
using Talteto.Models.Enums;
using Talteto.Models.Restaurant.ShoppingBasket;
using Talteto.Models.Shared.Masterdata;
using Talteto.Models.Shared.Products;
using Talteto.Shared.Controls.Overlays;
using Talteto.Shared.Helpers;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Services.Restaurant.Interfaces;
using Talteto.Shared.Services.Shared.Interfaces;
using ElroVo.ViewModels;
using ElroVo.ViewModels.Filters;
using MvvmHelpers;
using AsyncCommand = MvvmHelpers.Commands.AsyncCommand;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ElroVo.PageModels.Restaurant
{
    /// <summary>
    /// Uses inherited members such as _dialogService, _errorReportingService, CloseOverlayCommand,
    /// IsOverlayVisible and PushPageModel from BasePageModel.
    /// </summary>
    public class ProductCatalogPageModel : BasePageModel
    {
        private readonly ILookupService _lookupService;
        private readonly IProductService _productService;
        private readonly IShoppingBasketService _shoppingService;
        private readonly IAnalyticsService _analyticsService;
        /// <summary>
        /// Replaced and cancelled on every FilterAsync call, so only the newest search outlives its
        /// delay.
        /// </summary>
        private CancellationTokenSource searchThrottleCts = new CancellationTokenSource();
        /// <summary>
        /// The row whose quick-order panel was opened last. ToggleOverlay saves and closes it when
        /// a different row opens, and HandleRemoveFromBasket clears it.
        /// </summary>
        private ProductShoppingBasketViewModel _previousItem;
        /// <summary>
        /// Number of pages of PageSize rows now shown. Filtering resets it to 1, LoadMore raises
        /// it, and LoadProducts rebuilds this many pages.
        /// </summary>
        private int _pageCount = 1;
        private ProductShoppingBasketViewModel selectedItem;
        private int pageSize = 20;
        private bool isLoadingMore;
        /// <summary>
        /// Local copy of the basket lines. LoadShoppingBasket reloads it and the Handle methods
        /// patch it after each save; rows take their version and quantity from it.
        /// </summary>
        private List<BasketOrderLineVerbose> _basketItems = new List<BasketOrderLineVerbose>();
        /// <summary>
        /// Products with CustOrdAddSw set, sorted by SortKey and then SuKey. ApplyFilter and paging
        /// both work on this list.
        /// </summary>
        private ObservableRangeCollection<Product> _allProducts = new ObservableRangeCollection<Product>();
        private BasketOrderHeader _basketTotals = new BasketOrderHeader();
        private ObservableRangeCollection<ProductShoppingBasketViewModel> products = new ObservableRangeCollection<ProductShoppingBasketViewModel>();
        private bool isLoadingProducts;
        private int roundedQty;
        private string multiplesQty;
        private string suggestedQty;
        private string previousQty;
        private bool isRefreshing;
        private ICommand itemSelectedCommand;
        private ICommand loadMoreProductsCommand;
        private ICommand openFilterCommand;
        private ICommand toggleOverlayCommand;
        private ICommand addQuantityCommand;
        private ICommand removeQuantityCommand;
        private ICommand addToBasketCommand;
        private ICommand removeFromBasketCommand;
        private ICommand openCartCommand;
        private ICommand manualChangeCommand;
        private ICommand manualChangeFocusedCommand;
        private ICommand manualChangeCorrectionCommand;
        private ICommand directSaveCommand;
        private ICommand refreshCommand;
        private ProductCatalogFilterViewModel filter = new ProductCatalogFilterViewModel();
        private Overlay multiplesValidationOverlay;
        private bool isOverlayInProgress;

        public ProductShoppingBasketViewModel SelectedItem
        {
            get => selectedItem;
            set
            {
                if (Equals(selectedItem, value))
                {
                    return;
                }

                selectedItem = value;
                RaisePropertyChanged();
            }
        }

        public int PageSize
        {
            get => pageSize;
            set
            {
                if (pageSize == value)
                {
                    return;
                }

                pageSize = value;
                RaisePropertyChanged();
            }
        }

        public bool IsLoadingMore
        {
            get => isLoadingMore;
            set
            {
                if (isLoadingMore == value)
                {
                    return;
                }

                isLoadingMore = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// False while products load. It is also false when SumSU is null or not above zero,
        /// because a lifted comparison with null yields false.
        /// </summary>
        public bool ShouldShowCart => !IsLoadingProducts && BasketTotals?.SumSU > 0;

        public BasketOrderHeader BasketTotals
        {
            // Never returns null. If the basket aggregate call returns null, the first read
            // replaces it with an empty header.
            get => _basketTotals ?? (_basketTotals = new BasketOrderHeader());
            private set
            {
                if (Equals(_basketTotals, value))
                {
                    return;
                }

                _basketTotals = value;
                RaisePropertyChanged(nameof(ShouldShowCart));
                RaisePropertyChanged();
            }
        }

        public ObservableRangeCollection<ProductShoppingBasketViewModel> Products
        {
            get => products;
            set
            {
                if (Equals(products, value))
                {
                    return;
                }

                products = value;
                // HasData is derived from the collection, so it is re-raised whenever the
                // collection is replaced.
                RaisePropertyChanged(nameof(HasData));
                RaisePropertyChanged();
            }
        }

        public bool IsLoadingProducts
        {
            get => isLoadingProducts;
            set
            {
                if (isLoadingProducts == value)
                {
                    return;
                }

                isLoadingProducts = value;

                // ShouldShowCart reads this flag, so it is re-raised with it.
                RaisePropertyChanged(nameof(ShouldShowCart));
                RaisePropertyChanged();
            }
        }

        public bool HasData => Products.Count > 0;

        public int RoundedQty
        {
            get => roundedQty;
            set
            {
                if (roundedQty == value)
                {
                    return;
                }

                roundedQty = value;
                RaisePropertyChanged();
            }
        }

        public string MultiplesQty
        {
            get => multiplesQty;
            set
            {
                if (string.Equals(multiplesQty, value, StringComparison.Ordinal))
                {
                    return;
                }

                multiplesQty = value;
                RaisePropertyChanged();
            }
        }

        public string SuggestedQty
        {
            get => suggestedQty;
            set
            {
                if (string.Equals(suggestedQty, value, StringComparison.Ordinal))
                {
                    return;
                }

                suggestedQty = value;
                RaisePropertyChanged();
            }
        }

        public string PreviousQty
        {
            get => previousQty;
            set
            {
                if (string.Equals(previousQty, value, StringComparison.Ordinal))
                {
                    return;
                }

                previousQty = value;
                RaisePropertyChanged();
            }
        }

        public bool IsRefreshing
        {
            get => isRefreshing;
            set
            {
                if (isRefreshing == value)
                {
                    return;
                }

                isRefreshing = value;
                RaisePropertyChanged();
            }
        }

        public ICommand ItemSelectedCommand
        {
            get => itemSelectedCommand;
            set
            {
                if (Equals(itemSelectedCommand, value))
                {
                    return;
                }

                itemSelectedCommand = value;
                RaisePropertyChanged();
            }
        }

        public ICommand LoadMoreProductsCommand
        {
            get => loadMoreProductsCommand;
            set
            {
                if (Equals(loadMoreProductsCommand, value))
                {
                    return;
                }

                loadMoreProductsCommand = value;
                RaisePropertyChanged();
            }
        }

        public ICommand OpenFilterCommand
        {
            get => openFilterCommand;
            set
            {
                if (Equals(openFilterCommand, value))
                {
                    return;
                }

                openFilterCommand = value;
                RaisePropertyChanged();
            }
        }

        public ICommand ToggleOverlayCommand
        {
            get => toggleOverlayCommand;
            set
            {
                if (Equals(toggleOverlayCommand, value))
                {
                    return;
                }

                toggleOverlayCommand = value;
                RaisePropertyChanged();
            }
        }

        public ICommand AddQuantityCommand
        {
            get => addQuantityCommand;
            set
            {
                if (Equals(addQuantityCommand, value))
                {
                    return;
                }

                addQuantityCommand = value;
                RaisePropertyChanged();
            }
        }

        public ICommand RemoveQuantityCommand
        {
            get => removeQuantityCommand;
            set
            {
                if (Equals(removeQuantityCommand, value))
                {
                    return;
                }

                removeQuantityCommand = value;
                RaisePropertyChanged();
            }
        }

        public ICommand AddToBasketCommand
        {
            get => addToBasketCommand;
            set
            {
                if (Equals(addToBasketCommand, value))
                {
                    return;
                }

                addToBasketCommand = value;
                RaisePropertyChanged();
            }
        }

        public ICommand RemoveFromBasketCommand
        {
            get => removeFromBasketCommand;
            set
            {
                if (Equals(removeFromBasketCommand, value))
                {
                    return;
                }

                removeFromBasketCommand = value;
                RaisePropertyChanged();
            }
        }

        public ICommand OpenCartCommand
        {
            get => openCartCommand;

            set
            {
                if (Equals(openCartCommand, value))
                {
                    return;
                }

                openCartCommand = value;
                RaisePropertyChanged();
            }
        }

        public ICommand ManualChangeCommand
        {
            get => manualChangeCommand;
            set
            {
                if (Equals(manualChangeCommand, value))
                {
                    return;
                }

                manualChangeCommand = value;
                RaisePropertyChanged();
            }
        }

        public ICommand ManualChangeFocusedCommand
        {
            get => manualChangeFocusedCommand;
            set
            {
                if (Equals(manualChangeFocusedCommand, value))
                {
                    return;
                }

                manualChangeFocusedCommand = value;
                RaisePropertyChanged();
            }
        }

        public ICommand ManualChangeCorrectionCommand
        {
            get => manualChangeCorrectionCommand;
            set
            {
                if (Equals(manualChangeCorrectionCommand, value))
                {
                    return;
                }

                manualChangeCorrectionCommand = value;
                RaisePropertyChanged();
            }
        }

        public ICommand DirectSaveCommand
        {
            get => directSaveCommand;
            set
            {
                if (Equals(directSaveCommand, value))
                {
                    return;
                }

                directSaveCommand = value;
                RaisePropertyChanged();
            }
        }

        public ICommand RefreshCommand
        {
            get => refreshCommand;
            set
            {
                if (Equals(refreshCommand, value))
                {
                    return;
                }

                refreshCommand = value;
                RaisePropertyChanged();
            }
        }

        public ProductCatalogFilterViewModel Filter
        {
            get => filter;
            set
            {
                if (Equals(filter, value))
                {
                    return;
                }

                filter = value;
                // SearchText reads from Filter, so replacing Filter also refreshes the search box.
                RaisePropertyChanged(nameof(SearchText));
                RaisePropertyChanged();
            }
        }

        public Overlay MultiplesValidationOverlay
        {
            get => multiplesValidationOverlay;
            set
            {
                if (Equals(multiplesValidationOverlay, value))
                {
                    return;
                }

                multiplesValidationOverlay = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Proxy for Filter.SearchString, so the search box and the filter page share one value.
        /// </summary>
        public string SearchText
        {
            get => Filter.SearchString;

            set
            {
                // An equal value still raises PropertyChanged, so the bound entry re-reads the
                // text.
                if (Filter.SearchString == value)
                {
                    RaisePropertyChanged();
                    return;
                }

                // Null becomes empty because ApplyFilter lowercases SearchString. An empty string
                // matches every product.
                Filter.SearchString = value ?? string.Empty;
                RaisePropertyChanged(nameof(Filter));
                // Not awaited. FilterAsync waits 1.5 seconds and each new keystroke cancels the
                // previous wait, so typing two letters quickly filters once.
                FilterAsync();
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Set by ToggleOverlay while it runs, so a second tap is ignored until the first one
        /// finishes.
        /// </summary>
        public bool IsOverlayInProgress
        {
            get => isOverlayInProgress;
            set
            {
                if (isOverlayInProgress == value)
                {
                    return;
                }

                isOverlayInProgress = value;
                RaisePropertyChanged();
            }
        }

        public ProductCatalogPageModel(
            IProductService productService,
            IShoppingBasketService shoppingService,
            IAnalyticsService analyticsService,
            ILookupService lookupService)
        {
            _lookupService = lookupService;
            _productService = productService;
            _shoppingService = shoppingService;
            _analyticsService = analyticsService;

            // Each Command wraps an async lambda, so the work runs fire-and-forget and the view
            // does not wait for it. Exceptions not caught inside the called method do not reach
            // the caller.
            ItemSelectedCommand = new Command<ProductShoppingBasketViewModel>(async x => await ItemSelected(x));
            LoadMoreProductsCommand = new Command(LoadMore);
            OpenFilterCommand = new Command(async x => await OpenFilter());
            ToggleOverlayCommand = new Command<ProductShoppingBasketViewModel>(async x => await ToggleOverlay(x));
            AddQuantityCommand = new Command<ProductShoppingBasketViewModel>(async x => await ChangeQuantity(true, x));
            RemoveQuantityCommand = new Command<ProductShoppingBasketViewModel>(async x => await ChangeQuantity(false, x));
            AddToBasketCommand = new Command<ProductShoppingBasketViewModel>(async x => await ChangeBasket(x));
            RemoveFromBasketCommand = new Command<ProductShoppingBasketViewModel>(async x => await RemoveFromBasket(x));
            // The view sends a pair: Item1 is the typed quantity and Item2 is the row.
            ManualChangeCommand = new Command<Tuple<int, object>>(async x => await ManualChangeQuantity(x.Item1, x.Item2));
            DirectSaveCommand = new Command<ProductShoppingBasketViewModel>(async x => await DirectSave(x));
            // Focusing the quantity entry cancels the row's pending timed save, so a value typed
            // afterwards is not overtaken by an older tap.
            ManualChangeFocusedCommand = new Command<object>(CancelSaving);
            OpenCartCommand = new AsyncCommand(OpenShoppingCart);
            // IsRefreshing drives the pull-to-refresh indicator and stays true until products and
            // the basket are reloaded.
            RefreshCommand = new Command(async x =>
            {
                IsRefreshing = true;
                await RefreshShoppingCart();
                IsRefreshing = false;
            });

            ManualChangeCorrectionCommand = new Command<int>((int val) =>
            {
                ManualChangeCorrectionQty(val);
            });
            // Closing the overlay keeps the row's quantity but assigns it twice more, so the row
            // sees two assignments even though the value ends where it began.
            CloseOverlayCommand = new Command(() =>
            {
                IsOverlayVisible = false;

                if (SelectedItem is not null)
                {
                    SelectedItem.QuantityToOrder -= 1;
                    SelectedItem.QuantityToOrder += 1;
                }
            });
        }

        /// <summary>
        /// async void, so the page appears before loading finishes. Temperature zones are set
        /// before LoadProducts because filtering reads Filter.TempZones.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);

            var tempData = (await _lookupService.GetLookupData()).FirstOrDefault(x => x.Key.Equals("temperatureGroup", StringComparison.CurrentCultureIgnoreCase));
            // Zones are replaced only when a matching entry with values exists; otherwise Filter
            // keeps its current list.
            if (tempData.Value is not null)
            {
                Filter.TempZones = new ObservableCollection<TemperatureZoneViewModel>(tempData.Value.Select(t => new TemperatureZoneViewModel(t)));
            }

            await LoadProducts(true, true);
        }

        private async Task RefreshShoppingCart()
        {
            await LoadProducts(true, true);
        }

        /// <summary>
        /// Receives data handed back by another page: a filter, a changed basket line, or a bool
        /// asking for a reload. Any other type is ignored.
        /// </summary>
        public override async void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);

            if (returnedData is not null && returnedData is ProductCatalogFilterViewModel)
            {
                Filter = returnedData as ProductCatalogFilterViewModel;
                var filteredProducts = ApplyFilter();
                // Filtering restarts paging, so only the first PageSize rows are shown and
                // LoadMore continues from row PageSize.
                _pageCount = 1;
                PopulateProducts(filteredProducts.Take(PageSize).ToList(), true);
                RaisePropertyChanged(nameof(Filter));
            }
            else if (returnedData is not null)
            {
                if (returnedData is BasketOrderHeaderWithLine updatedProduct)
                {
                    // Lines match on both SuId and SuKey. The local copy decides whether the
                    // change is handled as an add, an update or a remove.
                    var currentItem = _basketItems.FirstOrDefault(z => z.Su.SuId == updatedProduct.SuId && z.Su.SuKey == updatedProduct.SuKey);
                    // Null when the product is not on a loaded page. The Handle methods then
                    // update only the local copy and the totals.
                    var correspondingGridItem = Products.FirstOrDefault(z => z.Product.SuId == updatedProduct.SuId && z.Product.SuKey == updatedProduct.SuKey);

                    if (currentItem is not null)
                    {
                        // A returned line with neither a version nor a quantity means the line no
                        // longer exists in the basket.
                        if (!updatedProduct.Version.HasValue && !updatedProduct.QtyOrd.HasValue)
                        {
                            HandleRemoveFromBasket(updatedProduct, correspondingGridItem);
                        }
                        else if (updatedProduct.QtyOrd.HasValue)
                        {
                            HandleUpdateBasket(updatedProduct, correspondingGridItem);

                        }
                    }
                    else
                    {
                        // Unknown locally, so it is recorded as a new line.
                        HandleAddToBasket(updatedProduct, correspondingGridItem);
                    }
                }
                else if (returnedData is bool)
                {
                    // Only true triggers a full reload of products, totals and basket lines.
                    var val = (bool)returnedData;

                    if (val)
                    {
                        await LoadProducts(true, true);
                    }
                }
            }
        }

        private async Task OpenShoppingCart()
        {
            await PushPageModel<ShoppingBasketPageModel>(null, true);
        }

        /// <summary>
        /// Opens or closes a row's quick-order panel. Only products whose CanBeOrderedsw is true
        /// react.
        /// </summary>
        private async Task ToggleOverlay(ProductShoppingBasketViewModel obj)
        {
            try
            {
                // Guards against a second tap while the awaited save below is running. The finally
                // always clears the flag.
                if (IsOverlayInProgress)
                {
                    return;
                }

                IsOverlayInProgress = true;

                if (obj.Product.CanBeOrderedsw.GetValueOrDefault())
                {
                    if (!obj.ShowOverlay)
                    {
                        if (_previousItem is null)
                        {
                            _previousItem = obj;
                        }
                        else if (_previousItem != obj)
                        {
                            // When a different row opens, the previous row's timer is cancelled,
                            // any changed quantity is saved, and then its panel closes. A row that
                            // is already saving is left to finish.
                            if (!_previousItem.IsSaving)
                            {
                                _previousItem.Cts.Cancel();

                                if (_previousItem.OriginalQuantity != _previousItem.QuantityToOrder)
                                {
                                    await ChangeBasket(_previousItem);
                                }

                                // Re-checked after the await because a save that removes the line
                                // runs HandleRemoveFromBasket, which sets _previousItem to null.
                                if (_previousItem is not null)
                                {
                                    _previousItem.ShowOverlay = false;
                                }
                            }

                            _previousItem = obj;
                        }
                    }

                    obj.ShowOverlay = !obj.ShowOverlay;

                    if (obj.ShowOverlay)
                    {
                        // A row not yet in the basket starts at one order layer (0 when
                        // OrdLayerQty is null) and schedules a timed add; with layer 6 it shows 6
                        // and adds 6 after two seconds. A basket row restarts from its saved
                        // quantity.
                        if (!obj.BasketVersion.HasValue)
                        {
                            obj.QuantityToOrder = obj.Product.OrdLayerQty.GetValueOrDefault();
                            await ChangeBasketQuantity(obj);
                        }
                        else
                        {
                            obj.QuantityToOrder = obj.OriginalQuantity;
                        }
                    }
                }
            }
            finally
            {
                IsOverlayInProgress = false;
            }
        }

        /// <summary>
        /// Steps by the order layer, or by 1 when the product or OrdLayerQty is missing. Example:
        /// with layer 6, quantity 12 and maximum 10000, add gives 18, and remove gives 6 if the
        /// minimum is 6 or less.
        /// </summary>
        private async Task ChangeQuantity(bool add, ProductShoppingBasketViewModel obj)
        {
            var val = obj.Product is not null && obj.Product.OrdLayerQty.HasValue ? obj.Product.OrdLayerQty.Value : 1;

            if (add && obj.QuantityToOrder + val <= obj.MaximumBasketQuantity)
            {
                obj.QuantityToOrder += val;
            }
            else if (!add && ((obj.QuantityToOrder - val >= obj.MinimumBasketQuantity && obj.BasketVersion.HasValue) || (obj.QuantityToOrder > 0 && !obj.BasketVersion.HasValue)))
            {
                // A basket row may not drop below MinimumBasketQuantity. A row outside the basket
                // may step down while its quantity is above zero.
                obj.QuantityToOrder -= val;
            }

            // Called even when the step was refused, which restarts the two-second timer.
            await ChangeBasketQuantity(obj);
        }

        /// <summary>
        /// Debounces saves per row. Each call swaps in a fresh token, cancels the old one and waits
        /// two seconds; a newer call inside that window cancels this wait, so five quick taps cause
        /// one save.
        /// </summary>
        private async Task ChangeBasketQuantity(ProductShoppingBasketViewModel obj)
        {
            try
            {
                var cts = Interlocked.Exchange(ref obj.Cts, new CancellationTokenSource());

                cts.Cancel();

                // The continuation runs only if the delay completed, on the captured
                // synchronization context. A cancelled wait surfaces as an exception that the
                // empty catch swallows. Awaiting the ContinueWith result yields the inner task
                // without awaiting it, so this method can return before the save ends.
                await Task.Delay(TimeSpan.FromMilliseconds(2000), obj.Cts.Token)
                    .ContinueWith(async a => await ChangeBasket(obj), CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.FromCurrentSynchronizationContext())
                    .ConfigureAwait(false);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Deletes the row's line using its stored BasketVersion, which must have a value.
        /// ChangeBasket reaches here for a basket row whose quantity is zero or below.
        /// </summary>
        private async Task RemoveFromBasket(ProductShoppingBasketViewModel obj)
        {
            if (obj.IsSaving)
            {
                return;
            }

            try
            {
                obj.ShowOverlay = false;
                obj.IsSaving = true;
                // Cancels any pending timed save so it cannot act on the row after the removal.
                obj.Cts.Cancel();
                var savedProduct = await _shoppingService.RemoveFromShoppingBasket(obj.Product.SuId, obj.BasketVersion.Value);

                // A null result is treated as a version conflict: the row returns to its saved
                // quantity and an alert is shown.
                if (savedProduct is not null)
                {
                    HandleRemoveFromBasket(savedProduct, obj);

                    // Add and update send the same message, so listeners learn that the basket
                    // changed.
                    MessagingService.Current.SendMessage("ProductAddedToBasket");
                }
                else
                {
                    obj.QuantityToOrder = obj.OriginalQuantity;
                    await _dialogService.ShowAlertAsync(GetTranslationForKey("shoppingbasket.alert.couldntremovefrombasket.label"), GetTranslationForKey("shoppingbasket.alert.versionconflict.label"), GetTranslationForKey("generic.alert.ok.button"));
                }
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
            }
            finally
            {
                obj.IsSaving = false;
            }
        }

        private void CancelSaving(object obj)
        {
            (obj as ProductShoppingBasketViewModel).Cts.Cancel();
        }

        /// <summary>
        /// SelectedItem is set first because the rounding overlay and its correction command act on
        /// SelectedItem.
        /// </summary>
        private async Task ManualChangeQuantity(int item1, object item2)
        {
            var obj = item2 as ProductShoppingBasketViewModel;
            if (obj is not null)
            {
                SelectedItem = obj;
            }

            // Accepted only when not negative and a whole multiple of the order layer. Example:
            // layer 6 accepts 0, 6 and 12 and rejects 14, which opens the rounding overlay
            // instead. A missing or zero layer accepts any quantity.
            if (item1 >= 0 && ((obj.Product.OrdLayerQty ?? 0) <= 1 || item1 % obj.Product.OrdLayerQty == 0 || obj.Product.OrdLayerQty == 1))
            {
                obj.QuantityToOrder = item1;

                await ChangeBasket(obj);
            }
            else
            {
                // Rejected values, including negative ones, close the inline panel so only the
                // rounding overlay is on screen.
                obj.ShowOverlay = false;
                ShowMultiplesValidationOverlay(item1);
            }
        }

        /// <summary>
        /// async void handler for the rounding overlay. Errors are reported here because none can
        /// reach the caller, and the overlay hides whether or not the save succeeds.
        /// </summary>
        private async void ManualChangeCorrectionQty(int qty)
        {
            try
            {
                SelectedItem.QuantityToOrder = qty;
                // The decrement and increment leave qty unchanged but give the row two extra
                // assignments, so its change handling runs even when qty equals the old value.
                SelectedItem.QuantityToOrder -= 1;
                SelectedItem.QuantityToOrder += 1;

                await ChangeBasket(SelectedItem);
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
            }
            finally
            {
                IsOverlayVisible = false;
            }
        }

        /// <summary>
        /// Saves at once with no delay. ChangeBasket cancels any timer still pending for the row.
        /// </summary>
        private async Task DirectSave(ProductShoppingBasketViewModel obj)
        {
            await ChangeBasket(obj);
        }

        /// <summary>
        /// Single place that persists a row's QuantityToOrder. Below the minimum, or unchanged, it
        /// only restores OriginalQuantity. Zero on a basket line removes the line, a row without
        /// BasketVersion is added, and a changed quantity is updated with the stored version.
        /// IsSaving blocks concurrent saves of the same row; a save that finds it set returns before
        /// the try, so only the running save clears it.
        /// </summary>
        private async Task ChangeBasket(ProductShoppingBasketViewModel obj)
        {
            if (obj.IsSaving)
            {
                return;
            }

            try
            {
                // Closing the panel and cancelling the token first keeps a pending timed save from
                // running after this one.
                obj.ShowOverlay = false;
                obj.Cts.Cancel();

                // Example: with minimum 6, quantity 4 falls to the restore branch below. With
                // minimum 0, quantity 0 on a basket row removes the line.
                if (obj.QuantityToOrder >= obj.MinimumBasketQuantity)
                {
                    if (obj.QuantityToOrder <= 0 && obj.BasketVersion.HasValue)
                    {
                        // IsSaving is not set before this call because RemoveFromBasket sets and
                        // clears it itself.
                        await RemoveFromBasket(obj);
                    }
                    else if (!obj.BasketVersion.HasValue)
                    {
                        obj.IsSaving = true;

                        var savedProduct = await _shoppingService.AddToShoppingBasket(obj.Product.SuId, obj.QuantityToOrder);

                        if (savedProduct is not null)
                        {
                            HandleAddToBasket(savedProduct, obj);

                            MessagingService.Current.SendMessage("ProductAddedToBasket");
                        }
                        else
                        {
                            obj.QuantityToOrder = obj.OriginalQuantity;
                            await _dialogService.ShowAlertAsync(GetTranslationForKey("shoppingbasket.alert.couldntaddtobasket.label"), GetTranslationForKey("shoppingbasket.alert.versionconflict.label"), GetTranslationForKey("generic.alert.ok.button"));
                        }
                    }
                    else if (obj.QuantityToOrder != obj.OriginalQuantity)
                    {
                        obj.IsSaving = true;

                        // The stored version is sent with the update. A null reply is handled as a
                        // version conflict.
                        var updatedProduct = await _shoppingService.UpdateShoppingBasket(obj.Product.SuId, obj.QuantityToOrder, obj.BasketVersion.Value);

                        if (updatedProduct is not null)
                        {
                            HandleUpdateBasket(updatedProduct, obj);

                            MessagingService.Current.SendMessage("ProductAddedToBasket");
                        }
                        else
                        {
                            obj.QuantityToOrder = obj.OriginalQuantity;
                            await _dialogService.ShowAlertAsync(GetTranslationForKey("shoppingbasket.alert.couldntaddtobasket.label"), GetTranslationForKey("shoppingbasket.alert.versionconflict.label"), GetTranslationForKey("generic.alert.ok.button"));
                        }
                    }
                    else
                    {
                        obj.QuantityToOrder = obj.OriginalQuantity;
                    }
                }
                else
                {
                    obj.QuantityToOrder = obj.OriginalQuantity;
                }
            }
            finally
            {
                obj.IsSaving = false;
            }
        }

        /// <summary>
        /// Drops the line from the local copy, zeroes the row and copies totals from the server
        /// reply. The row picks the line when it is given; otherwise the reply's keys do, which
        /// lets ReverseInit call this for a product that is not on a loaded page.
        /// </summary>
        private void HandleRemoveFromBasket(BasketOrderHeaderWithLine savedProduct, ProductShoppingBasketViewModel obj)
        {
            var currentItem = _basketItems.FirstOrDefault(z => obj is not null
                ? z.Su.SuId == obj.Product.SuId && z.Su.SuKey == obj.Product.SuKey
                : z.Su.SuId == savedProduct.SuId && z.Su.SuKey == savedProduct.SuKey);
            if (currentItem is not null)
            {
                _basketItems.Remove(currentItem);
            }

            if (obj is not null)
            {
                obj.QuantityToOrder = 0;
                obj.OriginalQuantity = 0;
                obj.BasketVersion = null;
            }

            BasketTotals.CurrencyKey = savedProduct.CurrencyKey;
            BasketTotals.SumSU = savedProduct.SumSU;
            BasketTotals.LineCountWithQuantity = savedProduct.LineCountWithQuantity;
            BasketTotals.SumPrice = savedProduct.SumPrice;

            // Clears the tracked panel row, since the removed row no longer has a line to save.
            _previousItem = null;
            // Totals are changed in place, so the BasketTotals setter does not run and both
            // notifications are raised by hand.
            RaisePropertyChanged(nameof(BasketTotals));
            RaisePropertyChanged(nameof(ShouldShowCart));
        }

        /// <summary>
        /// Copies the new version and quantity into the local line and the row. QtyOrd must have a
        /// value; ReverseInit checks this before calling.
        /// </summary>
        private void HandleUpdateBasket(BasketOrderHeaderWithLine savedProduct, ProductShoppingBasketViewModel obj)
        {
            var currentItem = _basketItems.FirstOrDefault(z => z.Su.SuId == savedProduct.SuId && z.Su.SuKey == savedProduct.SuKey);

            if (currentItem is not null)
            {
                currentItem.Version = savedProduct.Version;
                currentItem.QuantityOrdered = savedProduct.QtyOrd;
            }

            if (obj is not null)
            {
                obj.BasketVersion = savedProduct.Version;
                // OriginalQuantity and QuantityToOrder are equal after a save, so ChangeBasket
                // treats the row as unchanged until it is edited again.
                obj.OriginalQuantity = (int)savedProduct.QtyOrd.Value;
                obj.QuantityToOrder = (int)savedProduct.QtyOrd.Value;
            }

            BasketTotals.CurrencyKey = savedProduct.CurrencyKey;
            BasketTotals.SumSU = savedProduct.SumSU;
            BasketTotals.LineCountWithQuantity = savedProduct.LineCountWithQuantity;
            BasketTotals.SumPrice = savedProduct.SumPrice;

            RaisePropertyChanged(nameof(BasketTotals));
            RaisePropertyChanged(nameof(ShouldShowCart));
        }

        /// <summary>
        /// Appends a local line without a QuantityRuleSet, so a row rebuilt from it by
        /// PopulateProducts gets minimum 0 and maximum 10000 until the basket is reloaded. Callers
        /// reach this only when no matching line or no BasketVersion was found.
        /// </summary>
        private void HandleAddToBasket(BasketOrderHeaderWithLine savedProduct, ProductShoppingBasketViewModel obj)
        {
            _basketItems.Add(new BasketOrderLineVerbose { QuantityOrdered = savedProduct.QtyOrd, Version = savedProduct.Version, Su = new BasketOrderShippingUnit { DisplaySuKey = savedProduct.DisplaySuKey, SuKey = savedProduct.SuKey, SuId = savedProduct.SuId } });

            if (obj is not null)
            {
                obj.BasketVersion = savedProduct.Version;
                // A missing QtyOrd becomes 0.
                obj.OriginalQuantity = (int)savedProduct.QtyOrd.GetValueOrDefault();
                obj.QuantityToOrder = (int)savedProduct.QtyOrd.GetValueOrDefault();
            }

            BasketTotals.CurrencyKey = savedProduct.CurrencyKey;
            BasketTotals.SumSU = savedProduct.SumSU;
            BasketTotals.LineCountWithQuantity = savedProduct.LineCountWithQuantity;
            BasketTotals.SumPrice = savedProduct.SumPrice;

            RaisePropertyChanged(nameof(BasketTotals));
            RaisePropertyChanged(nameof(ShouldShowCart));
        }

        /// <summary>
        /// A tap on any row is ignored while another row's panel is open. Otherwise a tap on a
        /// closed row opens the details page, and a tap on an open row closes it and drops its
        /// unsaved quantity.
        /// </summary>
        private async Task ItemSelected(ProductShoppingBasketViewModel item)
        {
            if (Products.Any(x => x.ShowOverlay && item != x))
            {
                var existingOverlay = Products.FirstOrDefault(x => x.ShowOverlay && item != x).IsSaving;
                return;
            }

            if (!item.ShowOverlay)
            {
                await PushPageModel<ProductCatalogDetailsPageModel>(item, false);
            }
            else
            {
                item.ShowOverlay = false;
                item.QuantityToOrder = item.OriginalQuantity;
            }
        }

        /// <summary>
        /// Appends the next page of the filtered list. Example with 45 matches and PageSize 20: the
        /// first call adds rows 20 to 39 and sets _pageCount to 2, the second adds rows 40 to 44,
        /// and a third finds 60 not below 45 and adds nothing.
        /// </summary>
        private void LoadMore()
        {
            try
            {
                IsLoadingMore = true;

                // The filter is reapplied on every call, so each page follows the current search
                // and sort.
                var filteredProducts = ApplyFilter();

                if (_pageCount * PageSize < filteredProducts.Count)
                {
                    PopulateProducts(filteredProducts.Skip(_pageCount * PageSize).Take(PageSize).ToList(), false);
                    _pageCount++;
                }
            }
            finally
            {
                IsLoadingMore = false;
            }
        }

        /// <summary>
        /// Passes the live Filter. The edited filter comes back through ReverseInit.
        /// </summary>
        private async Task OpenFilter()
        {
            await PushPageModel<ProductCatalogFilterPageModel>(Filter, true);
        }

        /// <summary>
        /// Filters _allProducts and sorts the result. Search is a case-insensitive substring match
        /// on LongDescr, SuKey or a non-empty DisplaySuKey, so an empty search keeps every product.
        /// </summary>
        private List<Product> ApplyFilter()
        {
            // Each further test passes when it is unset: no active temperature zone, no display
            // group, or a null CanBeOrdered, IsPushed or IsForecasted. Example: with zones A and B
            // and only B active, only products whose DistTempGrpKey is B remain.
            IEnumerable<Product> filteredProducts = _allProducts
                .Where(x => (x.LongDescr.ToLowerInvariant().Contains(Filter.SearchString.ToLowerInvariant())
                             || x.SuKey.ToLowerInvariant().Contains(Filter.SearchString.ToLowerInvariant()) || (!string.IsNullOrEmpty(x.DisplaySuKey) && x.DisplaySuKey.ToLowerInvariant().Contains(Filter.SearchString.ToLowerInvariant()))) &&
                            (Filter.TempZones.All(z => z.IsActive == false) || Filter.TempZones.Any(z => z.IsActive && x.DistTempGrpKey == z.Key)) &&
                            (Filter.FilteredDisplayGroups.Count == 0 || Filter.FilteredDisplayGroups.Contains(x.DetailSuGrpKey)) &&
                            ((Filter.CanBeOrdered != null && x.CanBeOrderedsw == Filter.CanBeOrdered) || Filter.CanBeOrdered == null) &&
                            ((Filter.IsPushed != null && x.IsPushsw == Filter.IsPushed) || Filter.IsPushed == null) &&
                            ((Filter.IsForecasted != null && x.IsRopsw == Filter.IsForecasted) || Filter.IsForecasted == null));

            // Shelf position sorts by SortKey and then SuKey; the other options sort by one key. A
            // SortField not listed keeps the SortKey and SuKey order that _allProducts already
            // has.
            switch (Filter.SortField)
            {
                case ProductCatalogSortOption.ShelfPosition:
                    if (Filter.SortDirection == SortDirection.Ascending)
                    {
                        filteredProducts = filteredProducts
                            .OrderBy(x => x.SortKey)
                            .ThenBy(x => x.SuKey);
                    }
                    else
                    {
                        filteredProducts = filteredProducts
                            .OrderByDescending(x => x.SortKey)
                            .ThenByDescending(x => x.SuKey);
                    }

                    break;
                case ProductCatalogSortOption.ProductName:
                    if (Filter.SortDirection == SortDirection.Ascending)
                    {
                        filteredProducts = filteredProducts
                            .OrderBy(x => x.SuKey);
                    }
                    else
                    {
                        filteredProducts = filteredProducts
                            .OrderByDescending(x => x.SuKey);
                    }

                    break;
                case ProductCatalogSortOption.ProductDescription:
                    if (Filter.SortDirection == SortDirection.Ascending)
                    {
                        filteredProducts = filteredProducts
                            .OrderBy(x => x.LongDescr);
                    }
                    else
                    {
                        filteredProducts = filteredProducts
                            .OrderByDescending(x => x.LongDescr);
                    }

                    break;

                case ProductCatalogSortOption.TempZone:
                    if (Filter.SortDirection == SortDirection.Ascending)
                    {
                        filteredProducts = filteredProducts
                            .OrderBy(x => x.DistTempGrpKey);
                    }
                    else
                    {
                        filteredProducts = filteredProducts
                            .OrderByDescending(x => x.DistTempGrpKey);
                    }

                    break;

                case ProductCatalogSortOption.Conversion:
                    if (Filter.SortDirection == SortDirection.Ascending)
                    {
                        filteredProducts = filteredProducts
                            .OrderBy(x => x.Ind2SuConv);
                    }
                    else
                    {
                        filteredProducts = filteredProducts
                            .OrderByDescending(x => x.Ind2SuConv);
                    }

                    break;
                case ProductCatalogSortOption.DisplayCategory:
                    if (Filter.SortDirection == SortDirection.Ascending)
                    {
                        filteredProducts = filteredProducts.OrderBy(x => x.MainSuGrpKey);
                    }
                    else
                    {
                        filteredProducts = filteredProducts.OrderByDescending(x => x.MainSuGrpKey);
                    }

                    break;
            }

            // Materialized so callers can count, skip and take without running the query again.
            return filteredProducts.ToList();
        }

        /// <summary>
        /// Throttles filtering. Each call replaces and cancels the previous token, then waits 1.5
        /// seconds (no time when shouldDelay is false) before rebuilding page one. A superseded
        /// call skips the continuation, and its cancellation is caught as TaskCanceledException.
        /// </summary>
        private async Task FilterAsync(bool shouldDelay = true)
        {
            // IsLoadingProducts is left alone during LoadMore, so the full loading state is not
            // shown in that case.
            if (!IsLoadingMore)
            {
                IsLoadingProducts = true;
            }

            try
            {
                var cts = Interlocked.Exchange(ref searchThrottleCts, new CancellationTokenSource());

                cts.Cancel();

                // The continuation runs on the captured synchronization context, so this method
                // has to start on the UI thread.
                await Task.Delay(TimeSpan.FromMilliseconds(shouldDelay ? 1500 : 0), searchThrottleCts.Token)
                          .ContinueWith(a =>
                          {
                              try
                              {
                                  var filteredProducts = ApplyFilter();

                                  _pageCount = 1;

                                  PopulateProducts(filteredProducts.Take(PageSize).ToList());
                              }
                              finally
                              {
                                  // Posted to the main thread. The search message is sent only
                                  // when no LoadMore was in progress, and IsLoadingMore is then
                                  // reset.
                                  MainThread.BeginInvokeOnMainThread(() =>
                                  {
                                      IsLoadingProducts = false;

                                      if (!IsLoadingMore)
                                      {
                                          MessagingService.Current.SendMessage("ProductSearchInitiated");
                                      }

                                      IsLoadingMore = false;
                                  });
                              }
                          },
                                        CancellationToken.None,
                                        TaskContinuationOptions.OnlyOnRanToCompletion,
                                        TaskScheduler.FromCurrentSynchronizationContext())
                          .ConfigureAwait(false);
            }
            catch (TaskCanceledException)
            {
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds one row per product, from its basket line when one exists and from the product
        /// otherwise. Replace swaps the whole collection and raises HasData; append adds the rows
        /// to the existing collection.
        /// </summary>
        private void PopulateProducts(List<Product> products, bool replace = true)
        {
            var updatedProducts = new ObservableRangeCollection<ProductShoppingBasketViewModel>();

            foreach (var item in products)
            {
                var currentItem = GetBasketItemByProduct(item);

                if (currentItem is not null)
                {
                    // Basket rows take their version, quantity and limits from the line. The
                    // minimum is 0 without a QuantityRuleSet, and the maximum is 10000 unless the
                    // rule set gives one above zero. Example: MaximumQuantity 0 gives 10000, and
                    // 48 gives 48.
                    updatedProducts.Add(new ProductShoppingBasketViewModel { ShowOverlay = false, IsSaving = false, Product = item, BasketVersion = currentItem.Version, QuantityToOrder = (int)currentItem.QuantityOrdered.GetValueOrDefault(), OriginalQuantity = (int)currentItem.QuantityOrdered.GetValueOrDefault(), MinimumBasketQuantity = currentItem.QuantityRuleSet?.MinimumQuantity ?? 0, MaximumBasketQuantity = currentItem.QuantityRuleSet is not null && currentItem.QuantityRuleSet.MaximumQuantity > 0 ? currentItem.QuantityRuleSet?.MaximumQuantity ?? 10000 : 10000 });
                }
                else
                {
                    // Rows outside the basket use the product's MinOrdQty (or 0) and the same
                    // 10000 ceiling.
                    updatedProducts.Add(new ProductShoppingBasketViewModel { ShowOverlay = false, IsSaving = false, Product = item, BasketVersion = null, QuantityToOrder = 0, OriginalQuantity = 0, MinimumBasketQuantity = item.MinOrdQty.GetValueOrDefault(), MaximumBasketQuantity = 10000 });
                }
            }

            if (replace)
            {
                Products = updatedProducts;
            }
            else
            {
                Products.AddRange(updatedProducts, NotifyCollectionChangedAction.Add);
            }
        }

        /// <summary>
        /// Matches on SuId and SuKey using null-conditional access. On an exception it reports the
        /// SuKey and returns null, so the row is built as not in the basket.
        /// </summary>
        private BasketOrderLineVerbose GetBasketItemByProduct(Product item)
        {
            BasketOrderLineVerbose itemToReturn = null;

            try
            {
                itemToReturn = _basketItems.FirstOrDefault(z => z?.Su?.SuId == item?.SuId && z?.Su?.SuKey == item?.SuKey);
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex, new Dictionary<string, string> { { "SuKey", item?.SuKey } });
            }

            return itemToReturn;
        }

        /// <summary>
        /// Each part is fetched only when its flag is set. A failure is reported, and the previous
        /// totals or lines are kept.
        /// </summary>
        private async Task LoadShoppingBasket(bool forceTotals = false, bool forceItems = false)
        {
            try
            {
                if (forceTotals)
                {
                    BasketTotals = await _shoppingService.GetShoppingBasketAggregate();
                }

                if (forceItems)
                {
                    _basketItems = await _shoppingService.GetShoppingBasketPlain();
                }
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
            }
        }

        /// <summary>
        /// Loads the assortment, keeps products with CustOrdAddSw true, loads the basket, then
        /// shows the pages or the filtered view. Returns at once while a load is running, so Init,
        /// refresh and reconnect calls do not overlap.
        /// </summary>
        private async Task LoadProducts(bool forceTotals, bool forceItems)
        {
            // Assumed true until an empty result while offline proves otherwise.
            HasCachedData = true;

            if (IsLoadingProducts)
            {
                return;
            }

            IsLoadingProducts = true;

            try
            {
                IEnumerable<Product> cachedProducts = await _productService.GetAllProductsInAssortment();
                cachedProducts = cachedProducts.Where(x => x.CustOrdAddSw == true).ToList();
                await LoadShoppingBasket(forceTotals, forceItems);

                if (cachedProducts.Any())
                {
                    HasCachedData = true;
                    // This is the default order, which the sort cases in ApplyFilter override.
                    _allProducts = new ObservableRangeCollection<Product>(cachedProducts.OrderBy(x => x.SortKey)
                                                                                        .ThenBy(x => x.SuKey));

                    // The filter page works on the same product list.
                    Filter.Products = _allProducts.ToList();

                    // With a filter active, FilterAsync rebuilds page one after its 1.5-second
                    // delay. Otherwise as many pages as were shown are rebuilt; for example,
                    // _pageCount 3 and PageSize 20 show the first 60 products.
                    if (Filter.IsFiltered)
                    {
                        await FilterAsync();
                    }
                    else
                    {
                        PopulateProducts(_allProducts
                        .Take(PageSize * _pageCount)
                        .ToList());
                    }

                    RaisePropertyChanged(nameof(HasData));
                    IsLoadingProducts = false;
                }
                else
                {
                    // With no products and no connection, HasCachedData becomes false. With no
                    // products but a connection, the grid stays as it was.
                    if (IsConnected is false)
                    {
                        HasCachedData = false;
                        RaisePropertyChanged(nameof(HasCachedData));
                        IsLoadingProducts = false;
                    }
                }
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
            }
            finally
            {
                // The finally clears the loading flag even after an error, so ShouldShowCart can
                // become true again.
                RaisePropertyChanged(nameof(HasData));
                IsLoadingProducts = false;
            }
        }

        /// <summary>
        /// Subscribed while the page is on screen and removed in ViewIsDisappearing, so a reconnect
        /// reloads only a visible catalog.
        /// </summary>
        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            base.ViewIsAppearing(sender, e);
            ConnectionRestored += ProductCatalogPageModel_ConnectionRestored;
        }

        /// <summary>
        /// Pairs with the subscription in ViewIsAppearing.
        /// </summary>
        protected override void ViewIsDisappearing(object sender, EventArgs e)
        {
            base.ViewIsDisappearing(sender, e);
            ConnectionRestored -= ProductCatalogPageModel_ConnectionRestored;
        }

        /// <summary>
        /// Reloads products, totals and lines after connectivity returns. It is async void, so
        /// LoadProducts' own error reporting is the only handling.
        /// </summary>
        protected async void ProductCatalogPageModel_ConnectionRestored(object sender, EventArgs e)
        {
            await LoadProducts(true, true);
        }

        /// <summary>
        /// Fills the rounding overlay's texts for SelectedItem and shows it. The suggested value is
        /// the next multiple of the order layer at or above the typed quantity.
        /// </summary>
        private void ShowMultiplesValidationOverlay(int item1)
        {
            OverlayTitle = GetTranslationForKey("productcatalog.title.multiplesvalidation.label");

            if (SelectedItem is not null)
            {
                // Example: 14 with layer 6 gives ceiling(2.33) = 3, times 6 = 18. With no layer,
                // the division yields null, which becomes 1, so the result is 1.
                var rounded = (int)(Math.Ceiling((decimal)item1 / SelectedItem.Product.OrdLayerQty ?? 1) * (SelectedItem.Product.OrdLayerQty ?? 1));

                // A result of 0 is replaced by one layer. Example: -3 with layer 6 gives
                // ceiling(-0.5) = 0, so 6 is suggested.
                RoundedQty = !rounded.Equals(0) ? rounded : SelectedItem.Product.OrdLayerQty.GetValueOrDefault();
                MultiplesQty = $"{SelectedItem.Product.OrdLayerQty} {SelectedItem.Product.SuUomKey}";
                SuggestedQty = $"{RoundedQty} {SelectedItem.Product.SuUomKey}";
                // Shows the row's quantity from before the typed value, since ManualChangeQuantity
                // does not assign a rejected value.
                PreviousQty = $"{SelectedItem.QuantityToOrder} {SelectedItem.Product.SuUomKey}";
            }

            HasLightOverlayHeader = true;
            OverlayHeaderBackgroundColor = ResourceFinder.Get<Color>("medium_blue");

            ShowOverlay(MultiplesValidationOverlay);
        }

        /// <summary>
        /// Builds the rounding overlay once from the page's local MultiplesValidation view;
        /// ShowMultiplesValidationOverlay shows this instance.
        /// </summary>
        protected override void SetupOverlays()
        {
            base.SetupOverlays();

            MultiplesValidationOverlay = new Overlay
            {
                Template = new ControlTemplate(typeof(ProductOverlayTemplate)),
                Content = ResourceFinder.GetLocalResource<View>(CurrentPage, "MultiplesValidation")
            };
        }
    }
}
