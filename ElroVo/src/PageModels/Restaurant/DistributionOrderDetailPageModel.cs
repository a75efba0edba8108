/*
 * Backs a page that shows one distribution order as filterable, sortable groups of lines, lets the
 * user change line quantities, and shows a countdown to the order's Ponor time. An order is loaded
 * through IOrderService and mapped into view models by RefreshData, which fills Order and the
 * Filter's lists and then calls ReloadAndApplyFilters to rebuild the bound DisplayGroups. Quantity
 * changes from the stepper commands wait in AddOrUpdateQuantity for two seconds, using a per-line
 * cancellation token, before SaveQuantity sends them. Typed-in amounts that are not multiples of
 * Factor open a validation overlay instead. A one-second timer keeps the countdown fields current
 * and reloads the order once the target time has passed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Talteto.Models.Restaurant.Orders;
using Talteto.Shared.Controls.Overlays;
using Talteto.Shared.Helpers;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Services.Restaurant.Interfaces;
using ElroVo.PageModels;
using ElroVo.PageModels.Restaurant;
using ElroVo.ViewModels;
using ElroVo.ViewModels.Filters;
using MvvmHelpers;
using Xamarin.Forms;

namespace ElroVo.PageModels.Restaurant
{
    public class DistributionOrderDetailPageModel : BasePageModel
    {
        #region Fields
        /// <summary>
        /// Set while the one-second countdown callback should keep running; StartTimer checks it so
        /// that only one timer is started, and clearing it stops the timer on its next tick.
        /// </summary>
        private bool _timerIsRunning;
        /// <summary>
        /// Shared guard for OpenFilter and OrderLineSelected, so that a second tap during a page
        /// push does not push another page.
        /// </summary>
        private bool _isOpening;
        /// <summary>
        /// Set by ReverseInit when a child page returns true; Back passes it to the previous page
        /// model.
        /// </summary>
        private bool _refreshData;
        #endregion

        #region Private Variables
        private readonly IDeliveryService _deliveryService;
        private readonly ILookupService _lookupService;
        private bool _hasConfirmOrderPermission;
        private string _title;
        private readonly IOrderService _orderService;
        /// <summary>
        /// The last line whose quantity overlay ToggleOverlay opened; its pending change is saved
        /// before another line's overlay opens.
        /// </summary>
        private DistributionOrderLineViewModel _previousItem;
        /// <summary>
        /// True while AddOrUpdateQuantity is waiting out its delay; Back does nothing during that
        /// time, so the page is not left before the pending save runs.
        /// </summary>
        private bool _delayIsTriggered;
        #endregion

        #region Public Properties

        public bool HasConfirmOrderPermission
        {
            get => _hasConfirmOrderPermission;
            set
            {
                if (_hasConfirmOrderPermission == value)
                {
                    return;
                }

                _hasConfirmOrderPermission = value;
                RaisePropertyChanged(nameof(HasConfirmOrderPermission));
            }
        }

        public string Title
        {
            get => _title;
            set
            {
                if (string.Equals(_title, value, StringComparison.Ordinal))
                {
                    return;
                }

                _title = value;
                RaisePropertyChanged(nameof(Title));
            }
        }

        private DistributionOrderLineViewModel _selectedItem;

        public DistributionOrderLineViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (Equals(_selectedItem, value))
                {
                    return;
                }

                _selectedItem = value;
                RaisePropertyChanged(nameof(SelectedItem));
            }
        }

        /// <summary>
        /// Read from the filtered DisplayGroups rather than from Order, so a filter that hides
        /// every line also makes this false.
        /// </summary>
        public bool HasData => DisplayGroups.Any();

        private DistributionOrderLineFilterViewModel _filter = new DistributionOrderLineFilterViewModel();

        public DistributionOrderLineFilterViewModel Filter
        {
            get => _filter;
            set
            {
                if (Equals(_filter, value))
                {
                    return;
                }

                _filter = value;
                // SearchText reads straight from Filter, so replacing Filter must also notify
                // SearchText.
                RaisePropertyChanged(nameof(SearchText));
                RaisePropertyChanged(nameof(Filter));
            }
        }

        /// <summary>
        /// Stored on the Filter object rather than in its own field; a non-null change rebuilds
        /// DisplayGroups straight away through ReloadAndApplyFilters.
        /// </summary>
        public string SearchText
        {
            get => Filter.SearchString;
            set
            {
                if (Filter.SearchString == value)
                {
                    return;
                }

                // Null is stored as an empty string without a reload or any notification; only
                // non-null values go on to filter the lines.
                Filter.SearchString = value ?? string.Empty;
                if (value != null)
                {
                    Filter.SearchString = value;
                    ReloadAndApplyFilters();
                    RaisePropertyChanged(nameof(SearchText));
                    RaisePropertyChanged(nameof(Filter));
                }
            }
        }

        private DistributionOrderDetailViewModel _order;
        public DistributionOrderDetailViewModel Order
        {
            get => _order;
            set
            {
                if (Equals(_order, value))
                {
                    return;
                }

                _order = value;
                RaisePropertyChanged(nameof(Order));
            }
        }

        private ObservableRangeCollection<Grouping<string, DistributionOrderLineViewModel>> _displayGroups = new ObservableRangeCollection<Grouping<string, DistributionOrderLineViewModel>>();
        public ObservableRangeCollection<Grouping<string, DistributionOrderLineViewModel>> DisplayGroups
        {
            get => _displayGroups;
            set
            {
                if (Equals(_displayGroups, value))
                {
                    return;
                }

                _displayGroups = value;
                RaisePropertyChanged(nameof(HasData));
                RaisePropertyChanged(nameof(DisplayGroups));
            }
        }

        /// <summary>
        /// Target time of the countdown, set from Order.Ponor in ReloadAndApplyFilters; the
        /// Countdown text and the timer both measure against it.
        /// </summary>
        private DateTime? _countdownDate;

        public DateTime? CountdownDate
        {
            get => _countdownDate;
            set
            {
                if (DateTime.Equals(_countdownDate, value))
                {
                    return;
                }

                _countdownDate = value;
                RaisePropertyChanged(nameof(Countdown));
                RaisePropertyChanged(nameof(CountdownDate));
            }
        }

        /// <summary>
        /// This and the hour, minute and second fields below hold the components of CountdownDate
        /// minus now, written by the timer once a second.
        /// </summary>
        private int _countdownDay;
        public int CountdownDay
        {
            get => _countdownDay;
            set
            {
                if (_countdownDay == value)
                {
                    return;
                }

                _countdownDay = value;
                RaisePropertyChanged(nameof(ShowSeconds));
                RaisePropertyChanged(nameof(Countdown));
                RaisePropertyChanged(nameof(CountdownDay));
            }
        }

        private int _countdownHour;
        public int CountdownHour
        {
            get => _countdownHour;
            set
            {
                if (_countdownHour == value)
                {
                    return;
                }

                _countdownHour = value;
                RaisePropertyChanged(nameof(Countdown));
                RaisePropertyChanged(nameof(CountdownHour));
            }
        }

        private int _countdownMinute;
        public int CountdownMinute
        {
            get => _countdownMinute;
            set
            {
                if (_countdownMinute == value)
                {
                    return;
                }

                _countdownMinute = value;
                RaisePropertyChanged(nameof(Countdown));
                RaisePropertyChanged(nameof(CountdownMinute));
            }
        }

        private int _countdownSecond;
        public int CountdownSecond
        {
            get => _countdownSecond;
            set
            {
                if (_countdownSecond == value)
                {
                    return;
                }

                _countdownSecond = value;
                RaisePropertyChanged(nameof(Countdown));
                RaisePropertyChanged(nameof(CountdownSecond));
            }
        }

        /// <summary>
        /// Seconds are only shown when less than a whole day remains.
        /// </summary>
        public bool ShowSeconds => CountdownDay == 0;

        /// <summary>
        /// Builds the countdown text from the stored components, with translated singular or plural
        /// unit labels. For example, 2 days, 3 hours and 5 minutes remaining gives "2 days 3 hours
        /// 5 minutes", 45 minutes gives "45 minutes", and 30 seconds gives "30 seconds". A zero
        /// component adds no text at all.
        /// </summary>
        public string Countdown
        {
            get
            {
                var countdown = string.Empty;
                if (CountdownDay == 1)
                {
                    countdown = $"{CountdownDay} {GetTranslationForKey("distributionorderdetail.countdown.day.label")} ";
                }
                else if (CountdownDay > 1)
                {
                    countdown = $"{CountdownDay} {GetTranslationForKey("distributionorderdetail.countdown.days.label")} ";
                }

                // The range is measured again from the live clock, not from the stored components.
                // Over an hour remaining shows hours and minutes, over a minute shows only
                // minutes, and a minute or less shows only seconds.
                if (CountdownDate.HasValue)
                {
                    if ((CountdownDate - DateTime.Now).Value.TotalSeconds > 60)
                    {
                        if ((CountdownDate - DateTime.Now).Value.TotalMinutes > 60)
                        {
                            if (CountdownHour == 1)
                            {
                                countdown += $"{CountdownHour} {GetTranslationForKey("distributionorderdetail.countdown.hour.label")}";
                            }
                            else if (CountdownHour > 1)
                            {
                                countdown += $"{CountdownHour} {GetTranslationForKey("distributionorderdetail.countdown.hours.label")}";
                            }

                            if (CountdownMinute == 1)
                            {
                                countdown += $" {CountdownMinute} {GetTranslationForKey("distributionorderdetail.countdown.minute.label")}";
                            }
                            else if (CountdownMinute > 1)
                            {
                                countdown += $" {CountdownMinute} {GetTranslationForKey("distributionorderdetail.countdown.minutes.label")}";
                            }
                        }
                        else
                        {
                            // Under an hour this branch adds no hours label, and it adds the
                            // plural minutes label even when CountdownMinute is 1 or 0.
                            countdown += $"{CountdownMinute} {GetTranslationForKey("distributionorderdetail.countdown.minutes.label")}";
                        }
                    }
                    else if (CountdownSecond == 1)
                    {
                        countdown += $"{CountdownSecond} {GetTranslationForKey("distributionorderdetail.countdown.second.label")}";
                    }
                    else if (CountdownSecond > 1)
                    {
                        countdown += $"{CountdownSecond} {GetTranslationForKey("distributionorderdetail.countdown.seconds.label")}";
                    }
                }

                return countdown;
            }
        }

        /// <summary>
        /// This and the three string properties below feed the multiples validation overlay that
        /// ShowMultiplesValidationOverlay fills in.
        /// </summary>
        private int _roundedQty;
        public int RoundedQty
        {
            get => _roundedQty;
            set
            {
                if (_roundedQty == value)
                {
                    return;
                }

                _roundedQty = value;
                RaisePropertyChanged(nameof(RoundedQty));
            }
        }

        private string _multiplesQty;
        public string MultiplesQty
        {
            get => _multiplesQty;
            set
            {
                if (string.Equals(_multiplesQty, value, StringComparison.Ordinal))
                {
                    return;
                }

                _multiplesQty = value;
                RaisePropertyChanged(nameof(MultiplesQty));
            }
        }

        private string _suggestedQty;
        public string SuggestedQty
        {
            get => _suggestedQty;
            set
            {
                if (string.Equals(_suggestedQty, value, StringComparison.Ordinal))
                {
                    return;
                }

                _suggestedQty = value;
                RaisePropertyChanged(nameof(SuggestedQty));
            }
        }

        private string _previousQty;
        public string PreviousQty
        {
            get => _previousQty;
            set
            {
                if (string.Equals(_previousQty, value, StringComparison.Ordinal))
                {
                    return;
                }

                _previousQty = value;
                RaisePropertyChanged(nameof(PreviousQty));
            }
        }

        private ICommand _openFilterCommand;

        public ICommand OpenFilterCommand
        {
            get => _openFilterCommand;
            set
            {
                if (Equals(_openFilterCommand, value))
                {
                    return;
                }

                _openFilterCommand = value;
                RaisePropertyChanged(nameof(OpenFilterCommand));
            }
        }

        private ICommand _addProductCommand;

        public ICommand AddProductCommand
        {
            get => _addProductCommand;
            set
            {
                if (Equals(_addProductCommand, value))
                {
                    return;
                }

                _addProductCommand = value;
                RaisePropertyChanged(nameof(AddProductCommand));
            }
        }

        private ICommand _manualChangeCommand;

        public ICommand ManualChangeCommand
        {
            get => _manualChangeCommand;
            set
            {
                if (Equals(_manualChangeCommand, value))
                {
                    return;
                }

                _manualChangeCommand = value;
                RaisePropertyChanged(nameof(ManualChangeCommand));
            }
        }

        private ICommand _manualChangeCorrectionCommand;

        public ICommand ManualChangeCorrectionCommand
        {
            get => _manualChangeCorrectionCommand;
            set
            {
                if (Equals(_manualChangeCorrectionCommand, value))
                {
                    return;
                }

                _manualChangeCorrectionCommand = value;
                RaisePropertyChanged(nameof(ManualChangeCorrectionCommand));
            }
        }

        private ICommand _toggleOverlayCommand;

        public ICommand ToggleOverlayCommand
        {
            get => _toggleOverlayCommand;
            set
            {
                if (Equals(_toggleOverlayCommand, value))
                {
                    return;
                }

                _toggleOverlayCommand = value;
                RaisePropertyChanged(nameof(ToggleOverlayCommand));
            }
        }

        private ICommand _addQuantityCommand;

        public ICommand AddQuantityCommand
        {
            get => _addQuantityCommand;
            set
            {
                if (Equals(_addQuantityCommand, value))
                {
                    return;
                }

                _addQuantityCommand = value;
                RaisePropertyChanged(nameof(AddQuantityCommand));
            }
        }

        private ICommand _removeQuantityCommand;

        public ICommand RemoveQuantityCommand
        {
            get => _removeQuantityCommand;
            set
            {
                if (Equals(_removeQuantityCommand, value))
                {
                    return;
                }

                _removeQuantityCommand = value;
                RaisePropertyChanged(nameof(RemoveQuantityCommand));
            }
        }

        private ICommand _updateQuantityCommand;

        public ICommand UpdateQuantityCommand
        {
            get => _updateQuantityCommand;
            set
            {
                if (Equals(_updateQuantityCommand, value))
                {
                    return;
                }

                _updateQuantityCommand = value;
                RaisePropertyChanged(nameof(UpdateQuantityCommand));
            }
        }

        private ICommand _orderLineSelectedCommand;

        public ICommand OrderLineSelectedCommand
        {
            get => _orderLineSelectedCommand;
            set
            {
                if (Equals(_orderLineSelectedCommand, value))
                {
                    return;
                }

                _orderLineSelectedCommand = value;
                RaisePropertyChanged(nameof(OrderLineSelectedCommand));
            }
        }

        private bool _isRefreshing;
        public bool IsRefreshing
        {
            get => _isRefreshing;
            set
            {
                if (_isRefreshing == value)
                {
                    return;
                }

                _isRefreshing = value;
                RaisePropertyChanged(nameof(IsRefreshing));
            }
        }

        private ICommand _refreshCommand;
        public ICommand RefreshCommand
        {
            get => _refreshCommand;
            set
            {
                if (Equals(_refreshCommand, value))
                {
                    return;
                }

                _refreshCommand = value;
                RaisePropertyChanged(nameof(RefreshCommand));
            }
        }

        private bool _isOverlayInProgress;
        public bool IsOverlayInProgress
        {
            get => _isOverlayInProgress;
            set
            {
                if (_isOverlayInProgress == value)
                {
                    return;
                }

                _isOverlayInProgress = value;
                RaisePropertyChanged(nameof(IsOverlayInProgress));
            }
        }

        private Overlay _multiplesValidationOverlay;
        public Overlay MultiplesValidationOverlay
        {
            get => _multiplesValidationOverlay;
            set
            {
                if (Equals(_multiplesValidationOverlay, value))
                {
                    return;
                }

                _multiplesValidationOverlay = value;
                RaisePropertyChanged(nameof(MultiplesValidationOverlay));
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Builds all the page's commands once. The permission is read once here, so a permission
        /// change while the page is open is not picked up.
        /// </summary>
        public DistributionOrderDetailPageModel(IOrderService orderService, IDeliveryService deliveryService, IPermissionService permissionService, ILookupService lookupService)
        {
            _lookupService = lookupService;
            _orderService = orderService;
            _deliveryService = deliveryService;

            // Checks one fixed permission key and exposes the result for binding.
            HasConfirmOrderPermission = permissionService.HasPermission("ORDER.ALLOWORDERCONFIRM");

            AddProductCommand = new Command(async () => await AddProductToOrder());
            OrderLineSelectedCommand = new Command<DistributionOrderLineViewModel>(async (x) => await OrderLineSelected(x));
            OpenFilterCommand = new Command(async () => await OpenFilter());
            // The can-execute check turns the toggle off while ToggleOverlay is still running;
            // ToggleOverlay calls ChangeCanExecute on entry and exit so the binding re-reads it.
            ToggleOverlayCommand = new Command<DistributionOrderLineViewModel>(async (x) => await ToggleOverlay(x), (obj) => !IsOverlayInProgress);
            // The parameter pairs the typed quantity (Item1) with the line it belongs to (Item2).
            ManualChangeCommand = new Command<Tuple<int, object>>(async (x) => await ManualChangeQuantity(x.Item1, x.Item2));
            AddQuantityCommand = new Command<DistributionOrderLineViewModel>(async (x) => await ChangeQuantity(x, Talteto.Models.Enums.QuantityChangeType.Add));
            RemoveQuantityCommand = new Command<DistributionOrderLineViewModel>(async (x) => await ChangeQuantity(x, Talteto.Models.Enums.QuantityChangeType.Subtract));
            UpdateQuantityCommand = new Command<DistributionOrderLineViewModel>(async (x) => await DirectSave(x));
            RefreshCommand = new Command(async () => await Refresh());

            // The secondary action opens the same add-product flow as AddProductCommand.
            SecondaryCommand = new Command(async () => await AddProductToOrder());
            ManualChangeCorrectionCommand = new Command<int>((int val) => { ManualChangeCorrectionQty(val); });
            // Closing the overlay hides it and, when a line is selected, passes that line's
            // RevisedAmount down and back up again. The amount ends unchanged, but whatever the
            // setter does on a change runs twice.
            CloseOverlayCommand = new Command(() =>
            {
                IsOverlayVisible = false;
                if(SelectedItem != null)
                {
                    // A net-zero round trip through the RevisedAmount setter; the value is left as
                    // it was.
                    SelectedItem.RevisedAmount -= 1;
                    SelectedItem.RevisedAmount += 1;
                }
            });
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Accepts either an OrderHeader or a ProductLogisticsViewModel as the navigation data and
        /// ignores anything else. The method is async void, so the caller does not wait for the
        /// load or the timer start.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);

            // Any other init data leaves the page empty; no order is loaded and no timer starts.
            if (!(initData is OrderHeader) && !(initData is ProductLogisticsViewModel))
            {
                return;
            }

            // Only an OrderHeader gives the page a title, found with the "custOrdGrp" lookup and
            // the header's group key.
            if (initData is OrderHeader order)
            {
                Title = await _lookupService.GetValueForKey("custOrdGrp", string.Empty, order.CustOrdGrpKey);
                await GetOrderInformation(order.OrderType, order.OrderId, order.CustOrdGrpKey);
            }

            if (initData is ProductLogisticsViewModel productlog)
            {
                await GetOrderInformation(productlog.OrderType, productlog.OrderId, productlog.CustOrdGrpKey);
            }
            // Runs after the load because StartTimer needs Order and CountdownDate to be set.
            StartTimer();
        }

        /// <summary>
        /// Handles three kinds of data returned from child pages. A true bool reloads the whole
        /// order, an updated line is copied into the matching local line, and a filter model
        /// replaces the current filter and re-applies it.
        /// </summary>
        public override async void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);

            if (returnedData != null)
            {
                // A true value clears the search, marks that the previous page should refresh too,
                // and fetches the order again; a false value does nothing.
                if (returnedData is bool)
                {
                    var _ = (bool)returnedData;
                    if (_ && Order != null)
                    {
                        SearchText = "";
                        // Kept so that Back can pass true to the page below, which then knows this
                        // order changed.
                        _refreshData = _;
                        await GetOrderInformation(Order.OrderType, Order.OrderId, Order.CustomerOrderGroupKey);
                    }
                }
                else if (returnedData is DistributionOrderLineViewModel updatedOrderLine)
                {
                    // Matches by LineId across all groups of Order, not just the visible filtered
                    // ones; only Version and RevisedAmount are copied over.
                    var lineToUpdate = Order.DisplayGroups.SelectMany(o => o.OrderLines).FirstOrDefault(x => x.LineId == updatedOrderLine.LineId);
                    if (lineToUpdate != null)
                    {
                        lineToUpdate.Version = updatedOrderLine.Version;
                        lineToUpdate.RevisedAmount = updatedOrderLine.RevisedAmount;
                    }
                }
                else if (returnedData is DistributionOrderLineFilterViewModel filterModel)
                {
                    // Filter is replaced first so that ReloadAndApplyFilters reads the returned
                    // settings.
                    Filter = filterModel;
                    ReloadAndApplyFilters();
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Pull-to-refresh: fetches the order again and sets the refresh flag, so IsRefreshing is
        /// shown instead of IsLoading.
        /// </summary>
        private async Task Refresh()
        {
            if (Order != null)
            {
                await GetOrderInformation(Order.OrderType, Order.OrderId, Order.CustomerOrderGroupKey, true);
            }
        }

        /// <summary>
        /// Cancels any delayed save still waiting for this line and saves it now.
        /// </summary>
        private async Task DirectSave(DistributionOrderLineViewModel obj)
        {
            obj.Cts.Cancel();
            await SaveQuantity(obj);
        }

        /// <summary>
        /// Opens or closes a line's quantity overlay. Before another line's overlay opens, the
        /// previous line's unsaved change is saved and its overlay closed. A line with no Version
        /// gets Factor as its starting amount and a delayed save; otherwise the amount is reset to
        /// the saved quantity.
        /// </summary>
        private async Task ToggleOverlay(DistributionOrderLineViewModel obj)
        {
            try
            {
                // Re-entry guard, on top of the command's can-execute, so that an overlay toggle
                // cannot start while another is still awaiting a save.
                if (IsOverlayInProgress)
                {
                    return;
                }

                IsOverlayInProgress = true;
                ((Command)ToggleOverlayCommand).ChangeCanExecute();
                // Locked lines and lines whose quantity cannot change never toggle; the finally
                // block still clears the in-progress flag.
                if (!obj.IsLocked && obj.CanChangeQuantity)
                {
                    if (!obj.ShowOverlay)
                    {
                        // The first overlay opened on this page just records the line; there is
                        // nothing earlier to save.
                        if (_previousItem == null)
                        {
                            _previousItem = obj;
                        }
                        else
                        {
                            // If the previous line is already saving, its overlay is left as it is
                            // and only _previousItem is moved on.
                            if (!_previousItem.IsSaving)
                            {
                                _previousItem.Cts.Cancel();
                                // The pending delayed save is cancelled and replaced by an
                                // immediate save, but only when the amount differs from the saved
                                // quantity.
                                if (_previousItem.OriginalQuantity != _previousItem.RevisedAmount)
                                {
                                    await SaveQuantity(_previousItem);
                                }

                                if (_previousItem != null)
                                {
                                    _previousItem.ShowOverlay = false;
                                }
                            }
                            _previousItem = obj;
                        }
                    }

                    // Opening reaches here both for a new line and for the one already recorded in
                    // _previousItem; closing just flips the flag.
                    obj.ShowOverlay = !obj.ShowOverlay;
                    if (obj.ShowOverlay)
                    {
                        // A line without a Version starts at one Factor (or 0 if Factor is null),
                        // and the delayed save then sends that amount.
                        if (!obj.Version.HasValue)
                        {
                            obj.RevisedAmount = obj.Factor ?? default;
                            await AddOrUpdateQuantity(obj);
                        }
                        else
                        {
                            // Reopening a line that has a Version drops any edit that was never
                            // saved and shows the saved quantity again.
                            obj.RevisedAmount = obj.OriginalQuantity;
                        }
                    }
                }
            }
            finally
            {
                // Always cleared, even after an exception, so the toggle command becomes usable
                // again.
                IsOverlayInProgress = false;
                ((Command)ToggleOverlayCommand).ChangeCanExecute();
            }
        }

        /// <summary>
        /// Leaving is ignored while a delayed quantity save is pending; once it runs, Back passes
        /// _refreshData to the page below.
        /// </summary>
        protected override async Task Back(object data)
        {
            if (!_delayIsTriggered)
            {
                await PopPageModel(_refreshData, false);
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Fetches one order and maps it into the page through RefreshData. The refresh argument
        /// picks which busy flag is shown, and both are cleared at the end whatever happens.
        /// </summary>
        private async Task GetOrderInformation(string orderType, string orderId, string custOrdGroupKey, bool refresh = false)
        {
            try
            {
                // A normal load shows IsLoading, a pull-to-refresh shows IsRefreshing; never both
                // at once.
                IsLoading = !refresh;
                IsRefreshing = refresh;
                OrderDetail order = null;
                try
                {
                    // A failed fetch is swallowed and leaves order null, so the page keeps showing
                    // what it had before.
                    order = await _orderService.GetSingleOrder(orderType, orderId, custOrdGroupKey);
                }
                catch (Exception)
                {

                }
                // Only errors from mapping the order are reported and shown to the user as a
                // generic error.
                if (order != null)
                {
                    try
                    {
                        RefreshData(order);
                    }
                    catch (Exception ex)
                    {
                        _errorReportingService.ReportError(ex);
                        await ShowGenericErrorMessage();
                    }
                }
            }
            finally
            {
                IsLoading = false;
                IsRefreshing = false;
            }
        }

        /// <summary>
        /// Pushes the filter page with the current Filter; the chosen filter comes back through
        /// ReverseInit as a DistributionOrderLineFilterViewModel.
        /// </summary>
        private async Task OpenFilter()
        {
            if (!_isOpening)
            {
                _isOpening = true;
                await PushPageModel<DistributionOrderDetailFilterPageModel>(Filter, true);
                _isOpening = false;
            }
        }

        /// <summary>
        /// Starts the one-second countdown timer on the device timer. The callback's return value
        /// decides whether it keeps running, so clearing _timerIsRunning (here or in
        /// ViewIsDisappearing) stops it on the next tick.
        /// </summary>
        private void StartTimer()
        {
            // No timer is started when one is already running, when the order has no countdown, or
            // when the target time is not in the future; a null CountdownDate compares as false.
            if (!_timerIsRunning && Order != null && Order.ShowDistributionOrderCountdown && CountdownDate > DateTime.Now)
            {
                _timerIsRunning = true;
                // Each tick stores the remaining days, hours (0 to 23), minutes and seconds of
                // CountdownDate minus now. For 1 day, 2 hours, 3 minutes and 4 seconds left, the
                // values are 1, 2, 3 and 4, and ShowSeconds is false.
                Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                {
                    CountdownDay = (CountdownDate - DateTime.Now).Value.Days;
                    CountdownHour = (CountdownDate - DateTime.Now).Value.Hours;
                    CountdownMinute = (CountdownDate - DateTime.Now).Value.Minutes;
                    CountdownSecond = (CountdownDate - DateTime.Now).Value.Seconds;
                    RaisePropertyChanged(nameof(ShowSeconds));
                    RaisePropertyChanged(nameof(Countdown));
                    RaisePropertyChanged("TimerState");

                    // Once the target time has passed, the timer stops itself and the order is
                    // fetched again without being awaited.
                    if (CountdownDate < DateTime.Now)
                    {
                        _timerIsRunning = false;
                        GetOrderInformation(Order.OrderType, Order.OrderId, Order.CustomerOrderGroupKey);
                    }

                    // Returning false tells the device timer not to call this again.
                    return _timerIsRunning;
                });
            }
        }

        /// <summary>
        /// Maps a service OrderDetail into a new Order view model, one line view model per server
        /// line grouped by display group. It then rebuilds the Filter's lists of groups and lines
        /// and refreshes DisplayGroups.
        /// </summary>
        private void RefreshData(OrderDetail order)
        {
            // A new Order instance replaces the old one, so the line objects from before are no
            // longer in Order.
            Order = new DistributionOrderDetailViewModel()
            {
                CurrencyKey = order.OrderHeader.CurrencyKey,
                SumLineCountWithQty = order.OrderHeader.SumLineCountWithQty,
                SumPrice = order.OrderHeader.SumPrice,
                SumSu = order.OrderHeader.SumSu,
                CustomerOrderGroupKey = order.OrderHeader.CustOrdGrpKey,
                OrderId = order.OrderHeader.OrderId,
                OrderType = order.OrderHeader.OrderType,
                Ponor = order.OrderHeader.DistributionOrder.Ponor,
                StateKey = order.OrderHeader.StateKey,
                ViewName = order.OrderHeader.ViewName,
                Version = order.OrderHeader.Version,
                DeliveryDate = order.OrderHeader.DeliveryDate
            };

            foreach (var displayGroup in order.DisplayGroups)
            {
                var newDisplayGroup = new DistributionOrderDisplayGroupViewModel
                {
                    DisplayGroupId = displayGroup.DisplayGroupId
                };

                foreach (var orderLine in displayGroup.OrderLines)
                {
                    // RevisedAmount and OriginalQuantity both start from the server's revised
                    // amount (0 if missing), so a freshly loaded line has no unsaved change.
                    newDisplayGroup.OrderLines.Add(new DistributionOrderLineViewModel()
                    {
                        Version = orderLine.Version,
                        RevisedAmount = (int)orderLine.DistributionOrderLine.RevisedAmount.GetValueOrDefault(),
                        OriginalQuantity = (int)orderLine.DistributionOrderLine.RevisedAmount.GetValueOrDefault(),
                        Factor = orderLine.QuantityRuleSet.Factor,
                        Fixed = orderLine.QuantityRuleSet.FixSW,
                        HeaderStateKey = order.OrderHeader.StateKey,
                        HeaderVersion = order.OrderHeader.Version,
                        LineId = orderLine.LineId,
                        MaximumQuantity = orderLine.QuantityRuleSet.MaximumQty,
                        MinimumQuantity = orderLine.QuantityRuleSet.MinimumQty,
                        Origin = orderLine.Origin,
                        DisplayGroupId = orderLine.DisplayGroupId,
                        LineType = orderLine.LineType,
                        CanAdd = orderLine.QuantityRuleSet.AddSW.GetValueOrDefault(),
                        CanCut = orderLine.QuantityRuleSet.CutSW.GetValueOrDefault(),
                        HeaderPonor = order.OrderHeader.DistributionOrder.Ponor,
                        HeaderViewName = order.OrderHeader.ViewName,
                        Ponor = orderLine.DistributionOrderLine.Ponor,
                        TotalUpdates = orderLine.DistributionOrderLine.TotalUpdates,
                        LastRevisedAmount = orderLine.DistributionOrderLine.LastRevisedAmount,
                        OrderedAmount = orderLine.DistributionOrderLine.OrderedAmount,
                        Product = new OrderProductViewModel
                        {
                            LongDescription = orderLine.Product.LongDescr,
                            SuKey = orderLine.Product.SuKey,
                            AdditionalProductInfo = orderLine.Product.AdditionalProductInfo,
                            CurrencyKey = orderLine.Product.CurrencyKey,
                            DistTempGrpKey = orderLine.Product.DistTempGrpKey,
                            Ind2SUConv = orderLine.Product.Ind2SUConv,
                            IndUOMKey = orderLine.Product.IndUOMKey,
                            IsPushSW = orderLine.Product.IsPushSW,
                            IsROPSW = orderLine.Product.IsROPSW,
                            PricePerSU = orderLine.Product.PricePerSU,
                            RemainBBDDays = orderLine.Product.RemainBBDDays,
                            SortKey = orderLine.Product.SortKey,
                            SuUOMKey = orderLine.Product.SuUOMKey,
                            DisplaySuKey = orderLine.Product.DisplaySuKey
                        }
                    });
                }
                Order.DisplayGroups.Add(newDisplayGroup);
            }

            // The filter page is offered the group ids and lines of this load only; both lists are
            // cleared first so that repeated loads do not pile up.
            Filter.OrderLines.Clear();
            Filter.DisplayGroups.Clear();
            foreach (var displayGroup in Order.DisplayGroups)
            {
                Filter.DisplayGroups.Add(displayGroup.DisplayGroupId);
                Filter.OrderLines.AddRange(displayGroup.OrderLines);
            }

            ReloadAndApplyFilters();
        }

        /// <summary>
        /// Rebuilds the bound DisplayGroups from Order using the current Filter. Groups are taken
        /// in DisplayGroupKey order and must be among the filtered groups (an empty list means
        /// all). Their lines must match the temperature zone and the name search, they are sorted
        /// by the chosen field, and groups with no lines left are dropped.
        /// </summary>
        private void ReloadAndApplyFilters()
        {
            List<Grouping<string, DistributionOrderLineViewModel>> newestGroupings = new List<Grouping<string, DistributionOrderLineViewModel>>();

            // Group order comes from DisplayGroupKey, while the grouping built below is keyed by
            // DisplayGroupId.
            foreach (var group in Order.DisplayGroups.OrderBy(x => x.DisplayGroupKey))
            {
                // An empty FilteredDisplayGroups list counts as no group filter, so every group
                // passes.
                if (Filter.FilteredDisplayGroups.Count == 0 || Filter.FilteredDisplayGroups.Contains(group.DisplayGroupId))
                {
                    // A line must pass both tests, the temperature zone and the product name
                    // search.
                    var orderLines = group.OrderLines.Where(x => (Filter.IsTemperatureZoneSelected(x.Product.DistTempGrpKey) && Filter.ProductNameSearchString(x.Product.LongDescription)));

                    // A sort field outside these cases leaves the lines in their Order sequence.
                    switch (Filter.SortField)
                    {
                        case Talteto.Models.Enums.OrderSortOption.SortKey:
                            orderLines = Filter.SortDirection == Talteto.Models.Enums.SortDirection.Up ? orderLines.OrderBy(c => c.Product.SortKey) : orderLines.OrderByDescending(c => c.Product.SortKey);
                            break;
                        case Talteto.Models.Enums.OrderSortOption.Suky:
                            orderLines = Filter.SortDirection == Talteto.Models.Enums.SortDirection.Up ? orderLines.OrderBy(c => c.Product.SuKey) : orderLines.OrderByDescending(c => c.Product.SuKey);
                            break;
                        case Talteto.Models.Enums.OrderSortOption.OrderedAmount:
                            orderLines = Filter.SortDirection == Talteto.Models.Enums.SortDirection.Up ? orderLines.OrderBy(c => c.OrderedAmount) : orderLines.OrderByDescending(c => c.OrderedAmount);
                            break;
                        case Talteto.Models.Enums.OrderSortOption.LongDescription:
                            orderLines = Filter.SortDirection == Talteto.Models.Enums.SortDirection.Up ? orderLines.OrderBy(c => c.Product.LongDescription) : orderLines.OrderByDescending(c => c.Product.LongDescription);
                            break;
                        // The CurrentAmount option sorts by price per SU, not by any quantity.
                        case Talteto.Models.Enums.OrderSortOption.CurrentAmount:
                            orderLines = Filter.SortDirection == Talteto.Models.Enums.SortDirection.Up ? orderLines.OrderBy(c => c.Product.PricePerSU) : orderLines.OrderByDescending(c => c.Product.PricePerSU);
                            break;
                        case Talteto.Models.Enums.OrderSortOption.TemperatureControl:
                            orderLines = Filter.SortDirection == Talteto.Models.Enums.SortDirection.Up ? orderLines.OrderBy(c => c.Product.DistTempGrpKey) : orderLines.OrderByDescending(c => c.Product.DistTempGrpKey);
                            break;
                    }

                    // Groups left with no matching lines are not shown.
                    if (orderLines.Any())
                    {
                        newestGroupings.Add(new Grouping<string, DistributionOrderLineViewModel>(group.DisplayGroupId, orderLines.ToList()));
                    }
                }
            }

            // When nothing matches, the collection is cleared rather than given an empty range,
            // and HasData becomes false.
            if (newestGroupings.Any())
            {
                DisplayGroups.ReplaceRange(newestGroupings);
            }
            else
            {
                DisplayGroups.Clear();
            }

            // The countdown target is reset from Order on every filter pass, not only when the
            // order is loaded.
            CountdownDate = Order.Ponor.Value;

            RaisePropertyChanged(nameof(Filter));
            RaisePropertyChanged(nameof(HasData));
        }

        /// <summary>
        /// Opens the add-product page with the current Order only when the order allows adding
        /// products.
        /// </summary>
        private async Task AddProductToOrder()
        {
            if (Order.ShowDistributionOrderAddProducts)
            {
                await PushPageModel<DistributionOrderAddProductPageModel>(Order, false);
            }
        }

        /// <summary>
        /// Applies a quantity typed for one line. An increase on a line that cannot increase, or a
        /// decrease on one that cannot decrease, is rejected and the overlay is closed. A
        /// non-negative multiple of Factor is saved at once. Anything else opens the multiples
        /// overlay with a suggested amount. For example, with Factor 3, 9 is saved and 7 suggests
        /// 9.
        /// </summary>
        private async Task ManualChangeQuantity(int item1, object item2)
        {
            // The line is remembered as SelectedItem because the multiples overlay and its
            // correction command act on SelectedItem.
            var value = item2 as DistributionOrderLineViewModel;
            if (value != null)
            {
                SelectedItem = value;
            }

            // A rejected change passes the current amount down and back through the setter,
            // leaving the value unchanged, before the overlay is closed.
            if (!value.Increasable && item1 > value.RevisedAmount)
            {
                value.RevisedAmount -= 1;
                value.RevisedAmount += 1;
                value.ShowOverlay = false;
            }
            else if (!value.Decreasable && item1 < value.RevisedAmount)
            {
                value.RevisedAmount -= 1;
                value.RevisedAmount += 1;
                value.ShowOverlay = false;
            }
            else if (item1 >= 0 && (value.Factor == 1 || (item1 % value.Factor) == 0))
            {
                // With Factor 1 every non-negative number is accepted; otherwise the remainder
                // must be 0. A null Factor never matches here, so such a line always goes to the
                // overlay.
                value.RevisedAmount = item1;
                await SaveQuantity(value);
            }
            else
            {
                // The quantity overlay is closed first so that only the validation overlay is on
                // screen.
                value.ShowOverlay = false;
                ShowMultiplesValidationOverlay(item1);
            }
        }

        /// <summary>
        /// Runs when the user accepts the rounded amount in the multiples overlay. It sets that
        /// amount on SelectedItem, saves it, and always hides the overlay, even when the save
        /// throws.
        /// </summary>
        private async void ManualChangeCorrectionQty(int qty)
        {
            try
            {
                // The extra step down and back up leaves qty in place while the setter runs two
                // more times.
                SelectedItem.RevisedAmount = qty;
                SelectedItem.RevisedAmount -= 1;
                SelectedItem.RevisedAmount += 1;
                await SaveQuantity(SelectedItem);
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
        /// Tapping a line while another line's overlay is open saves that other line instead of
        /// navigating. With no other overlay open, the tap opens the line's detail page, unless the
        /// tapped line's own overlay is showing or a page push is already under way.
        /// </summary>
        private async Task OrderLineSelected(DistributionOrderLineViewModel line)
        {
            // Scans the visible, filtered groups only, so an open overlay on a hidden line does
            // not block navigation.
            if (DisplayGroups.SelectMany(x => x.Items).Any(x => x.ShowOverlay && !ReferenceEquals(line, x)))
            {
                var overLayLine = DisplayGroups.SelectMany(x => x.Items).FirstOrDefault(x => x.ShowOverlay && !ReferenceEquals(line, x));
                if (!overLayLine.IsSaving)
                {
                    await DirectSave(overLayLine);
                }
            }
            else if (!line.ShowOverlay && !_isOpening)
            {
                // Shared guard with OpenFilter; an updated line comes back through ReverseInit.
                _isOpening = true;
                await PushPageModel<DistributionOrderLineDetailPageModel>(line, false);
                _isOpening = false;
            }
        }

        /// <summary>
        /// Debounces saves for one line. Each call cancels the line's previous token and waits two
        /// seconds on a new one, so a run of steps ends in a single save of the final amount. The
        /// save then runs on the captured synchronization context. A call that gets cancelled ends
        /// in the catch block.
        /// </summary>
        private async Task AddOrUpdateQuantity(DistributionOrderLineViewModel obj)
        {
            try
            {
                // While set, Back is ignored, so the page stays open until the pending save fires
                // or is cancelled.
                _delayIsTriggered = true;

                // Swaps in a fresh token source and cancels the old one in the same step, which
                // stops an earlier delay for this line from saving.
                Interlocked.Exchange(ref obj.Cts, new CancellationTokenSource()).Cancel();
                // OnlyOnRanToCompletion skips the save when the delay was cancelled, and awaiting
                // the cancelled continuation throws into the catch below. Only the start of
                // SaveQuantity is awaited, not its end.
                await Task.Delay(TimeSpan.FromMilliseconds(2000), obj.Cts.Token).
                ContinueWith(async (a) =>
                {
                    _delayIsTriggered = false;
                    await SaveQuantity(obj);
                }, CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.FromCurrentSynchronizationContext()).ConfigureAwait(false);
            }
            catch
            {
                // The flag is cleared only for a cancelled wait; a cancellation that came from a
                // newer call is followed by that call's own delay, which sets the flag again.
                if (obj.Cts.IsCancellationRequested)
                {
                    _delayIsTriggered = false;
                }
            }
        }

        /// <summary>
        /// Steps a line's amount up or down by its Factor and schedules a delayed save. Nothing
        /// happens unless Factor, HeaderVersion and Version all have values and the line allows the
        /// direction. A step that would go past MaximumQuantity (10000 if unset) or below
        /// MinimumQuantity (0 if unset) is dropped.
        /// </summary>
        private async Task ChangeQuantity(DistributionOrderLineViewModel orderLineToChange, Talteto.Models.Enums.QuantityChangeType quantityChangeType)
        {
            try
            {
                int.TryParse(orderLineToChange.LineId, out int lineId);
                if (orderLineToChange.Factor.HasValue && orderLineToChange.HeaderVersion.HasValue && orderLineToChange.Version.HasValue)
                {
                    if (quantityChangeType == Talteto.Models.Enums.QuantityChangeType.Add && orderLineToChange.Increasable)
                    {
                        // For example, amount 6, Factor 3 and maximum 8 gives 9 > 8, so the step
                        // is ignored and nothing is saved.
                        if (orderLineToChange.RevisedAmount + orderLineToChange.Factor.Value > (orderLineToChange.MaximumQuantity ?? 10000.00))
                        {
                            return;
                        }

                        orderLineToChange.RevisedAmount += orderLineToChange.Factor.Value;

                        await AddOrUpdateQuantity(orderLineToChange);
                    }
                    else if (quantityChangeType == Talteto.Models.Enums.QuantityChangeType.Subtract && orderLineToChange.Decreasable)
                    {
                        // For example, amount 2, Factor 3 and no minimum gives -1 < 0, so the step
                        // is ignored.
                        if (orderLineToChange.RevisedAmount - orderLineToChange.Factor.Value < (orderLineToChange.MinimumQuantity ?? default))
                        {
                            return;
                        }

                        orderLineToChange.RevisedAmount -= orderLineToChange.Factor.Value;

                        await AddOrUpdateQuantity(orderLineToChange);
                    }
                }
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
            }
        }

        /// <summary>
        /// Sends one line's new amount to the order service and copies the server's answer back.
        /// Any overlay is closed and the pending delayed save cancelled. The call is made only when
        /// the amount differs from OriginalQuantity and the line can change. On success the header
        /// totals and every returned line are updated in place; on failure the amount is reverted
        /// and a warning shown.
        /// </summary>
        public async Task SaveQuantity(DistributionOrderLineViewModel obj)
        {
            // Re-entry guard for this line; a save requested while one is running is dropped, not
            // queued.
            if (obj.IsSaving)
            {
                return;
            }

            try
            {
                obj.ShowOverlay = false;
                obj.IsSaving = true;
                // Cancels the line's delayed save, so a direct save and a debounced one cannot
                // both send the same change.
                obj.Cts.Cancel();
                // An unchanged amount, or a line that cannot change, ends here with no server
                // call; only the overlay and the saving flag are touched.
                if (obj.OriginalQuantity != (int)obj.RevisedAmount && obj.CanChangeQuantity)
                {
                    // A LineId that does not parse as an integer is sent as -1.
                    int lineId = int.TryParse(obj.LineId, out int parsedLineId) ? parsedLineId : -1;

                    OrderDetail updatedOrder = null;

                    // Without both versions no request is made, so updatedOrder stays null and the
                    // change is reverted below like a failed call.
                    if (obj.HeaderVersion != null && obj.Version != null)
                    {
                        try
                        {
                            updatedOrder = await _orderService.UpdateOrderLine(Talteto.Models.Enums.OrderDeliveryStatus.DistributionOrder, lineId, obj.HeaderVersion.Value, obj.Version.Value, (int)obj.RevisedAmount);
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // The server returns the whole order, so lines other than the one saved can
                    // change too.
                    if (updatedOrder != null)
                    {
                        // Clearing the search through the property re-applies the filters whenever
                        // a search was active.
                        SearchText = "";
                        Order.CurrencyKey = updatedOrder.OrderHeader.CurrencyKey;
                        Order.SumLineCountWithQty = updatedOrder.OrderHeader.SumLineCountWithQty;
                        Order.SumSu = updatedOrder.OrderHeader.SumSu;
                        Order.SumPrice = updatedOrder.OrderHeader.SumPrice;
                        Order.Version = updatedOrder.OrderHeader.Version;

                        // Each returned line is matched to a local line by LineId across all
                        // groups; the inner and outer breaks stop at the first match.
                        var updatedLines = updatedOrder.DisplayGroups.Select(x => x.OrderLines).ToList();

                        bool originalSaveTriggered = false;
                        foreach (var updatedLine in updatedLines.SelectMany(x => x))
                        {
                            originalSaveTriggered = false;
                            foreach (var displayGroup in Order.DisplayGroups)
                            {
                                foreach (var line in displayGroup.OrderLines)
                                {
                                    if (line.LineId == updatedLine.LineId)
                                    {
                                        line.Version = updatedLine.Version;
                                        // Every matched line gets the new header version just
                                        // stored on Order, so later saves send the current header
                                        // version.
                                        line.HeaderVersion = Order.Version;
                                        line.RevisedAmount = (int)updatedLine.DistributionOrderLine.RevisedAmount.GetValueOrDefault();
                                        line.OriginalQuantity = (int)updatedLine.DistributionOrderLine.RevisedAmount.GetValueOrDefault();
                                        line.OrderedAmount = (int)updatedLine.DistributionOrderLine.OrderedAmount.GetValueOrDefault();
                                        line.LastRevisedAmount = (int)updatedLine.DistributionOrderLine.LastRevisedAmount.GetValueOrDefault();
                                        line.TotalUpdates = updatedLine.DistributionOrderLine.TotalUpdates.GetValueOrDefault();
                                        line.CanAdd = updatedLine.QuantityRuleSet.AddSW.GetValueOrDefault();
                                        line.CanCut = updatedLine.QuantityRuleSet.CutSW.GetValueOrDefault();
                                        line.Fixed = updatedLine.QuantityRuleSet.FixSW;

                                        // Marks a match so that the outer loop over groups also
                                        // stops for this returned line.
                                        originalSaveTriggered = true;
                                        break;
                                    }
                                }

                                if (originalSaveTriggered)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A failed or skipped update puts the saved quantity back before the
                        // warning is shown.
                        obj.RevisedAmount = obj.OriginalQuantity;
                        await _dialogService.ShowAlertAsync(GetTranslationForKey("distributionorderdetail.alert.cannotchangequantity.label"), GetTranslationForKey("generic.warning.warningtitle.label"), GetTranslationForKey("generic.alert.ok.button"));
                    }
                }
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex, new Dictionary<string, string> { { "LineId", obj?.LineId } });
            }
            finally
            {
                // Always cleared so that the line can be saved again after a failure.
                obj.IsSaving = false;
            }
        }

        /// <summary>
        /// Restarts the countdown when the page shows again with an order loaded, and listens for
        /// the connection coming back.
        /// </summary>
        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            base.ViewIsAppearing(sender, e);

            if (Order != null)
            {
                StartTimer();
            }

            // Added on every appearance and removed in ViewIsDisappearing, so the handler is
            // attached once at a time.
            ConnectionRestored += DistributionOrderDetailPageModel_ConnectionRestored;
        }

        /// <summary>
        /// Stops the countdown (it ends on its next tick) and stops listening for connection
        /// changes while the page is hidden.
        /// </summary>
        protected override void ViewIsDisappearing(object sender, EventArgs e)
        {
            base.ViewIsDisappearing(sender, e);

            _timerIsRunning = false;
            ConnectionRestored -= DistributionOrderDetailPageModel_ConnectionRestored;
        }

        /// <summary>
        /// Fetches the order again when the connection returns, using the order already shown.
        /// </summary>
        protected async void DistributionOrderDetailPageModel_ConnectionRestored(object sender, EventArgs e)
        {
            await GetOrderInformation(Order?.OrderType, Order?.OrderId, Order?.CustomerOrderGroupKey);
        }
        /// <summary>
        /// Fills and shows the multiples overlay for SelectedItem. The typed amount is rounded up
        /// to the next multiple of Factor; a result of 0 is replaced by Factor itself. For example,
        /// 7 with Factor 3 gives 7/3 = 2.33, rounded up to 3, so 9 is suggested.
        /// </summary>
        private void ShowMultiplesValidationOverlay(int item1)
        {
            OverlayTitle = GetTranslationForKey("productcatalog.title.multiplesvalidation.label");
            if (SelectedItem != null)
            {
                // The division is done in decimal so that the ceiling rounds up partial multiples;
                // with a null Factor the quotient is null and the suggestion becomes 1.
                var decimalValue = (decimal)item1;
                var roundedDecimal = decimalValue / SelectedItem.Factor;
                var roundedDecimalValue = Math.Ceiling(roundedDecimal ?? 1);
                var newValue = (int)(roundedDecimalValue * (SelectedItem.Factor ?? 1));

                // For example, -2 with Factor 3 gives -0.67, rounded up to 0, so Factor (3) is
                // suggested instead.
                RoundedQty = newValue == 0 ? SelectedItem.Factor.GetValueOrDefault() : newValue;
                // Shows the step size, the suggested amount and the last saved amount, each with
                // the product's SU unit.
                MultiplesQty = $"{SelectedItem.Factor} {SelectedItem.Product.SuUOMKey}";
                SuggestedQty = $"{RoundedQty} {SelectedItem.Product.SuUOMKey}";
                PreviousQty = $"{SelectedItem.OriginalQuantity} {SelectedItem.Product.SuUOMKey}";
            }
            HasLightOverlayHeader = true;
            OverlayHeaderBackgroundColor = ResourceFinder.Get<Color>("medium_blue");
            ShowOverlay(MultiplesValidationOverlay);
        }

        /// <summary>
        /// Builds the multiples validation overlay once, from the page's "MultiplesValidation"
        /// local resource inside the product overlay template.
        /// </summary>
        protected override void SetupOverlays()
        {
            base.SetupOverlays();

            MultiplesValidationOverlay = new Overlay
            {
                Template = new ControlTemplate(typeof(ProductOverlayTemplate)),
                Content = ResourceFinder.GetLocalResource<View>(CurrentPage, string.Concat("MultiplesValidation"))
            };
        }

        #endregion
    }
}
