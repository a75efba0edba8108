/*
 * Drives a page that shows one customer order's lines grouped by display group, lets the user
 * step, type or correct each line's quantity, and confirms the order. Loading runs Init or a
 * reload into GetOrderInformation, then RefreshData, which rebuilds Order from the service result,
 * then ReloadAndApplyFilters, which projects Order through Filter into the bound DisplayGroups.
 * Quantity taps go through AddOrUpdateQuantity, which waits two seconds per line on the line's Cts
 * before SaveQuantity sends the change and merges the returned versions back. Typed values and
 * overlay switches call SaveQuantity directly. A one-second device timer counts down to the order
 * date once data has loaded. _isOpening, _delayIsTriggered and IsOverlayInProgress guard against
 * double navigation, leaving during a pending save, and overlapping overlay toggles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using ElroVo.ViewModels;
using ElroVo.ViewModels.Filters;
using Talteto.Models.Enums;
using Talteto.Models.Restaurant.Orders;
using Talteto.Models.Shared.Masterdata;
using Talteto.Shared.Controls.Overlays;
using Talteto.Shared.Helpers;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Services.Restaurant.Interfaces;
using MvvmHelpers;
using Xamarin.Forms;

namespace ElroVo.PageModels.Restaurant
{
    public class CustomerOrderDetailPageModel : BasePageModel
    {
        /// <summary>
        /// Supplies the page title for an OrderHeader and the temperatureGroup master data that
        /// fills Filter.TempZones.
        /// </summary>
        private readonly ILookupService _lookupService;
        private readonly IDeliveryService _deliveryService;
        /// <summary>
        /// Used to load the order (GetSingleOrder), update a single line (UpdateOrderLine) and
        /// confirm the order.
        /// </summary>
        private readonly IOrderService _orderService;

        /// <summary>
        /// Holds the search text, temperature zones, zero/non-zero switches, chosen display groups
        /// and sort settings that ReloadAndApplyFilters applies. The filter page returns a new
        /// instance, which ReverseInit assigns here. RefreshData also refills its OrderLines and
        /// DisplayGroups lists from each loaded order.
        /// </summary>
        private CustomerOrderLineFilterViewModel _filter = new CustomerOrderLineFilterViewModel();

        /// <summary>
        /// The filtered and sorted projection the view binds to. ReloadAndApplyFilters changes this
        /// same instance with ReplaceRange or Clear instead of assigning a new one, so the
        /// DisplayGroups setter and its HasData notification do not run on reload.
        /// </summary>
        private ObservableRangeCollection<Grouping<string, CustomerOrderLineViewModel>> _displayGroups = new ObservableRangeCollection<Grouping<string, CustomerOrderLineViewModel>>();

        /// <summary>
        /// Keeps StartTimer from registering a second device timer, and is also the timer
        /// callback's return value. Setting it false (when the page disappears, after confirmation,
        /// or when the date has passed) therefore stops the timer at its next tick.
        /// </summary>
        private bool _timerIsRunning;
        /// <summary>
        /// Handed back to the previous page by Back. It becomes true after a successful line save
        /// or confirmation, or when a child page asked for a reload.
        /// </summary>
        private bool _refreshData;

        /// <summary>
        /// Shared by OpenFilter and OrderLineSelected so that a quick second tap cannot push a
        /// second page while the first push is still awaited.
        /// </summary>
        private bool _isOpening;

        /// <summary>
        /// The line that a typed quantity or a multiples correction applies to.
        /// ManualChangeQuantity sets it; ShowMultiplesValidationOverlay, ManualChangeCorrectionQty
        /// and CloseOverlayCommand read it.
        /// </summary>
        public CustomerOrderLineViewModel SelectedItem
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
        /// Only set in Init when the page opens with an OrderHeader, from the custOrdGrp lookup for
        /// its group key.
        /// </summary>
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

        public ICommand ConfirmOrderCommand
        {
            get => _confirmOrderCommand;
            set
            {
                if (Equals(_confirmOrderCommand, value))
                {
                    return;
                }

                _confirmOrderCommand = value;
                RaisePropertyChanged(nameof(ConfirmOrderCommand));
            }
        }

        /// <summary>
        /// Computed from the live collection. Because DisplayGroups is normally changed in place,
        /// ReloadAndApplyFilters raises HasData itself.
        /// </summary>
        public bool HasData => DisplayGroups.Any();

        public CustomerOrderLineFilterViewModel Filter
        {
            get => _filter;
            set
            {
                if (Equals(_filter, value))
                {
                    return;
                }

                _filter = value;
                // SearchText reads through Filter, so replacing Filter must also notify
                // SearchText. The new filter is not applied here; ReverseInit calls
                // ReloadAndApplyFilters right after assigning it.
                RaisePropertyChanged("SearchText");
                RaisePropertyChanged(nameof(Filter));
            }
        }

        /// <summary>
        /// RefreshData assigns a fresh instance on every load, so ShowCustomerOrderConfirm, which
        /// reads Order, is notified here. SaveQuantity instead patches totals and lines on the
        /// existing instance without reassigning it.
        /// </summary>
        public CustomerOrderDetailViewModel Order
        {
            get => _order;
            set
            {
                if (Equals(_order, value))
                {
                    return;
                }

                _order = value;
                RaisePropertyChanged("ShowCustomerOrderConfirm");
                RaisePropertyChanged(nameof(Order));
            }
        }

        public ObservableRangeCollection<Grouping<string, CustomerOrderLineViewModel>> DisplayGroups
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
        /// Target moment of the countdown, copied from Order.OrderDate on every
        /// ReloadAndApplyFilters. Countdown compares it with the current time to choose between
        /// hours and minutes, minutes only, or seconds.
        /// </summary>
        public DateTime? CountdownDate
        {
            get => _countdownDate;
            set
            {
                if (Equals(_countdownDate, value))
                {
                    return;
                }

                _countdownDate = value;
                RaisePropertyChanged(nameof(Countdown));
                RaisePropertyChanged(nameof(CountdownDate));
            }
        }

        /// <summary>
        /// Whole days left, written by the timer each tick. It also decides ShowSeconds, so both
        /// are notified.
        /// </summary>
        public int CountdownDay
        {
            get => _countdownDay;
            set
            {
                if (Equals(_countdownDay, value))
                {
                    return;
                }

                _countdownDay = value;
                RaisePropertyChanged(nameof(ShowSeconds));
                RaisePropertyChanged(nameof(Countdown));
                RaisePropertyChanged(nameof(CountdownDay));
            }
        }

        public int CountdownHour
        {
            get => _countdownHour;
            set
            {
                if (Equals(_countdownHour, value))
                {
                    return;
                }

                _countdownHour = value;
                RaisePropertyChanged(nameof(Countdown));
                RaisePropertyChanged(nameof(CountdownHour));
            }
        }

        public int CountdownMinute
        {
            get => _countdownMinute;
            set
            {
                if (Equals(_countdownMinute, value))
                {
                    return;
                }

                _countdownMinute = value;
                RaisePropertyChanged(nameof(Countdown));
                RaisePropertyChanged(nameof(CountdownMinute));
            }
        }

        public int CountdownSecond
        {
            get => _countdownSecond;
            set
            {
                if (Equals(_countdownSecond, value))
                {
                    return;
                }

                _countdownSecond = value;
                RaisePropertyChanged(nameof(Countdown));
                RaisePropertyChanged(nameof(CountdownSecond));
            }
        }

        /// <summary>
        /// Suggested quantity in the multiples validation overlay: the typed value rounded up to
        /// the next multiple of the line's Factor. For example, 7 with Factor 3 gives 9.
        /// </summary>
        public int RoundedQty
        {
            get => _roundedQty;
            set
            {
                if (Equals(_roundedQty, value))
                {
                    return;
                }

                _roundedQty = value;
                RaisePropertyChanged(nameof(RoundedQty));
            }
        }

        /// <summary>
        /// This and the next two strings are overlay labels, each a quantity followed by the
        /// product's SuUOMKey.
        /// </summary>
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

        /// <summary>
        /// True while ToggleOverlay runs. ToggleOverlayCommand's CanExecute reads it, so the view
        /// can disable the toggle while a save triggered by a toggle is still running.
        /// </summary>
        public bool IsOverlayInProgress
        {
            get => _overlayInProgress;
            set
            {
                if (_overlayInProgress == value)
                {
                    return;
                }

                _overlayInProgress = value;
                RaisePropertyChanged(nameof(IsOverlayInProgress));
            }
        }

        /// <summary>
        /// True when less than one full day remains, for example 0 days and 3 hours.
        /// </summary>
        public bool ShowSeconds => CountdownDay == 0;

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

        /// <summary>
        /// Needs a loaded order whose own ShowCustomerOrderConfirm flag is set, plus the
        /// ORDER.ALLOWORDERCONFIRM permission read in the constructor. The setters of both Order
        /// and HasConfirmOrderPermission raise this property.
        /// </summary>
        public bool ShowCustomerOrderConfirm => Order != null && Order.ShowCustomerOrderConfirm && HasConfirmOrderPermission;

        private bool _hasConfirmOrderPermission;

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
                RaisePropertyChanged(nameof(ShowCustomerOrderConfirm));
                RaisePropertyChanged(nameof(HasConfirmOrderPermission));
            }
        }

        /// <summary>
        /// Pull-to-refresh indicator. Only GetOrderInformation sets it: true when called with
        /// refresh=true, and back to false in its finally block.
        /// </summary>
        public bool IsRefreshing
        {
            get => _isRefreshing;
            private set
            {
                if (_isRefreshing == value)
                {
                    return;
                }

                _isRefreshing = value;
                RaisePropertyChanged(nameof(IsRefreshing));
            }
        }

        /// <summary>
        /// Created in SetupOverlays and shown by ShowMultiplesValidationOverlay.
        /// </summary>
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

        /// <summary>
        /// Builds the localised remaining-time text from the component values stored by the last
        /// timer tick. A day count of one or more comes first. Then, with more than an hour left,
        /// hours and minutes follow; with one to sixty minutes left, minutes only; otherwise
        /// seconds only. Zero components are left out, and singular or plural labels are chosen per
        /// value. Example: 1 day, 2 hours and 0 minutes left gives the day and hour parts only.
        /// </summary>
        public string Countdown
        {
            get
            {
                var stringVariable = string.Empty;

                if (CountdownDay == 1)
                {
                    stringVariable = $"{CountdownDay} {GetTranslationForKey("customerorderdetail.countdown.day.label")} ";
                }
                else if (CountdownDay > 1)
                {
                    stringVariable = $"{CountdownDay} {GetTranslationForKey("customerorderdetail.countdown.days.label")} ";
                }

                if (CountdownDate != null)
                {
                    // The thresholds are checked against the current time at the moment of
                    // reading. The numbers shown are the components stored by the timer.
                    if ((CountdownDate - DateTime.Now)?.TotalSeconds > 60)
                    {
                        if ((CountdownDate - DateTime.Now)?.TotalMinutes > 60)
                        {
                            if (CountdownHour == 1)
                            {
                                stringVariable += $"{CountdownHour} {GetTranslationForKey("customerorderdetail.countdown.hour.label")}";
                            }
                            else if (CountdownHour > 1)
                            {
                                stringVariable += $"{CountdownHour} {GetTranslationForKey("customerorderdetail.countdown.hours.label")}";
                            }

                            if (CountdownMinute == 1)
                            {
                                stringVariable += $" {CountdownMinute} {GetTranslationForKey("customerorderdetail.countdown.minute.label")}";
                            }
                            else if (CountdownMinute > 1)
                            {
                                stringVariable += $" {CountdownMinute} {GetTranslationForKey("customerorderdetail.countdown.minutes.label")}";
                            }
                        }
                        else
                        {
                            // With one to sixty minutes remaining, only the minute count is shown.
                            stringVariable += $"{CountdownMinute} {GetTranslationForKey("customerorderdetail.countdown.minutes.label")}";
                        }
                    }
                    else
                    {
                        // With sixty seconds or less left, only seconds are shown. Once the date
                        // has passed, the components are zero or negative and no text is added.
                        if (CountdownSecond == 1)
                        {
                            stringVariable += $"{CountdownSecond} {GetTranslationForKey("customerorderdetail.countdown.second.label")}";
                        }
                        else if (CountdownSecond > 1)
                        {
                            stringVariable += $"{CountdownSecond} {GetTranslationForKey("customerorderdetail.countdown.seconds.label")}";
                        }
                    }
                }

                return stringVariable;
            }
        }

        /// <summary>
        /// Proxy for Filter.SearchString. A non-null value reapplies the filters at once and
        /// notifies SearchText and Filter. A null value is stored as an empty string without
        /// reapplying or notifying.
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

                if (value is null)
                {
                    Filter.SearchString = String.Empty;                    
                }
                else
                {
                    Filter.SearchString = value;
                    ReloadAndApplyFilters();
                    RaisePropertyChanged("SearchText");
                    RaisePropertyChanged("Filter");

                }                
            }
        }

        /// <summary>
        /// Wires every command to its handler. The confirm permission is read once here, so it
        /// stays fixed for the lifetime of this page model.
        /// </summary>
        public CustomerOrderDetailPageModel(IOrderService orderService, IDeliveryService deliveryService, IPermissionService permissionService, ILookupService lookupService)
        {
            _orderService = orderService;
            _deliveryService = deliveryService;
            _lookupService = lookupService;

            HasConfirmOrderPermission = permissionService.HasPermission("ORDER.ALLOWORDERCONFIRM");

            AddProductCommand = new Command(async () =>
            {
                await AddProductToOrder();
            });

            OrderLineSelectedCommand = new Command<CustomerOrderLineViewModel>(async (x) =>
            {
                await OrderLineSelected(x);
            });

            ConfirmOrderCommand = new Command(async () =>
            {
                await ConfirmOrder();
            });

            OpenFilterCommand = new Command(async () =>
            {
                await OpenFilter();
            });

            ToggleOverlayCommand = new Command<CustomerOrderLineViewModel>(async (x) =>
            {
                // CanExecute is false while a toggle is running. ToggleOverlay calls
                // ChangeCanExecute before and after its work so the view re-queries this.
                await ToggleOverlay(x);
            }, (x) => !IsOverlayInProgress);

            // The view passes the typed quantity as Item1 and the line view model as Item2.
            // ManualChangeQuantity ignores the call when Item2 is not a line.
            ManualChangeCommand = new Command<Tuple<int, object>>(async (x) =>
            {
                await ManualChangeQuantity(x.Item1, x.Item2);
            });

            // Add and Remove both step by the line's Factor and save through the two-second wait
            // in AddOrUpdateQuantity.
            AddQuantityCommand = new Command<CustomerOrderLineViewModel>(async (x) =>
            {
                await ChangeQuantity(x, QuantityChangeType.Add);
            });

            RemoveQuantityCommand = new Command<CustomerOrderLineViewModel>(async (x) =>
            {
                await ChangeQuantity(x, QuantityChangeType.Remove);
            });

            // Saves at once, cancelling any pending wait for the same line first.
            UpdateQuantityCommand = new Command<CustomerOrderLineViewModel>(async (x) =>
            {
                await DirectSave(x);
            });

            RefreshCommand = new Command(async () =>
            {
                await Refresh();
            });

            // The base page's secondary action also opens the add-product page.
            SecondaryCommand = new Command(async () =>
            {
                await AddProductToOrder();
            });

            // Order is still null at this point, so ShowCustomerOrderConfirm reads false until an
            // order has loaded.
            RaisePropertyChanged("ShowCustomerOrderConfirm");

            // Receives the quantity chosen on the multiples validation overlay.
            ManualChangeCorrectionCommand = new Command<int>(val =>
            {
                ManualChangeCorrectionQty(val);
            });

            // Decrementing and then incrementing leaves QuantityToOrder at its stored value but
            // runs its setter twice with differing values, so anything hooked to changes of that
            // property fires. ManualChangeQuantity and ManualChangeCorrectionQty use the same
            // pattern.
            CloseOverlayCommand = new Command(() =>
            {
                IsOverlayVisible = false;

                if (!(SelectedItem is null))
                {
                    SelectedItem.QuantityToOrder -= 1;
                    SelectedItem.QuantityToOrder += 1;
                }
            });
        }

        /// <summary>
        /// Reloads with refresh=true so the pull spinner shows instead of the full loading
        /// indicator. Does nothing before an order has loaded.
        /// </summary>
        private async Task Refresh()
        {
            if (Order != null)
            {
                await GetOrderInformation(Order.OrderType, Order.OrderId, Order.CustomerOrderGroupKey, true);
            }
        }

        /// <summary>
        /// Accepts an OrderHeader, which also sets the title, or a ProductLogisticsViewModel. Any
        /// other data leaves the page empty and starts no timer. The order load is awaited before
        /// StartTimer because the timer needs Order and the CountdownDate set during loading. As an
        /// async void override, exceptions here are not returned to the caller.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);

            if (initData is OrderHeader || initData is ProductLogisticsViewModel)
            {
                if (initData is OrderHeader order)
                {
                    Title = await _lookupService.GetValueForKey("custOrdGrp", string.Empty, order.CustOrdGrpKey);
                    await GetOrderInformation(order.OrderType, order.OrderId, order.CustOrdGrpKey);
                }

                if (initData is ProductLogisticsViewModel vm)
                {
                    await GetOrderInformation(vm.OrderType, vm.OrderId, vm.CustOrdGrpKey);
                }

                // The temperatureGroup entry is matched case-insensitively. Zones are replaced
                // only when its Value is non-null; otherwise Filter keeps the zones it already
                // has. The order loaded above has already been filtered with the earlier zones.
                var masterDataKvp = (await _lookupService.GetLookupData()).FirstOrDefault(x => x.Key.Equals("temperatureGroup", StringComparison.CurrentCultureIgnoreCase));

                if (masterDataKvp.Value != null)
                {
                    Filter.TempZones = new System.Collections.ObjectModel.ObservableCollection<TemperatureZoneViewModel>(masterDataKvp.Value.Select(t => new TemperatureZoneViewModel(t)));
                }

                StartTimer();
            }
        }

        /// <summary>
        /// Handles three kinds of data returned by child pages. A true bool means the order
        /// changed: search is cleared and the order reloads. An edited line patches the matching
        /// line, then reloads. A filter is applied to the current order without a server call.
        /// </summary>
        public override async void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);

            if (returnedData != null)
            {
                if (returnedData is bool refreshData)
                {
                    if (refreshData && !(Order is null))
                    {
                        // Clearing the search first means the reload shows every line allowed by
                        // the remaining filter settings.
                        SearchText = "";

                        // Remembered so Back tells the previous page to reload as well.
                        _refreshData = refreshData;
                        await GetOrderInformation(Order.OrderType, Order.OrderId, Order.CustomerOrderGroupKey);
                    }
                }
                else if (returnedData is CustomerOrderLineViewModel updatedOrderLine)
                {
                    // The line is looked up by LineId across the whole order, not only the
                    // filtered view. If it is no longer there, nothing is patched or reloaded.
                    var oOrderLine = Order.DisplayGroups.SelectMany(o => o.OrderLines).FirstOrDefault(x => x.LineId == updatedOrderLine.LineId);

                    if (oOrderLine != null)
                    {
                        oOrderLine.Version = updatedOrderLine.Version;
                        oOrderLine.QuantityToOrder = updatedOrderLine.QuantityToOrder;

                        await GetOrderInformation(Order.OrderType, Order.OrderId, Order.CustomerOrderGroupKey);
                    }
                }
                else if (returnedData is CustomerOrderLineFilterViewModel filterViewModel)
                {
                    // Assigning Filter notifies SearchText and Filter; the new settings are then
                    // applied to the lines already loaded.
                    Filter = filterViewModel;
                    ReloadAndApplyFilters();
                }
            }
        }

        /// <summary>
        /// While a delayed quantity save is pending, back navigation is ignored. The user can leave
        /// once the wait has completed or been cancelled.
        /// </summary>
        protected override async Task Back(object data)
        {
            if (!_delayIsTriggered)
            {
                await PopPageModel(_refreshData);
            }
        }

        /// <summary>
        /// Asks the user to confirm, then sends the order id, group key and the header Version held
        /// in Order. Nothing happens without a known version and the permission. On success the
        /// timer is stopped, the reload flag is set and the app switches to the orders and
        /// deliveries page. A null response shows a cannot-confirm alert. IsLoading is cleared in
        /// finally even if the dialog or service throws.
        /// </summary>
        private async Task ConfirmOrder()
        {
            try
            {
                IsLoading = true;

                if (Order.Version != null && HasConfirmOrderPermission)
                {
                    if (await Acr.UserDialogs.UserDialogs.Instance.ConfirmAsync(GetTranslationForKey("customerorderdetail.alert.orderconfirmationmessage.label"), GetTranslationForKey("customerorderdetail.alert.orderconfirmationtitle.label"), GetTranslationForKey("generic.alert.yes.label"), GetTranslationForKey("generic.alert.no.label"), null))
                    {
                        // The cast is valid because Version was checked for null above.
                        var orderResponse = await _orderService.ConfirmOrder(Order.OrderId, Order.CustomerOrderGroupKey, (int)Order.Version);

                        if (orderResponse != null)
                        {
                            // Stops the countdown so its callback returns false on its next tick
                            // after the page is left.
                            _timerIsRunning = false;
                            _refreshData = true;
                            ((App)Application.Current).SwitchTo<OrdersDeliveriesPageModel>(true);
                        }
                        else
                        {
                            await Acr.UserDialogs.UserDialogs.Instance.AlertAsync(GetTranslationForKey("customerorderdetail.alert.cannotconfirmmessage.label"), GetTranslationForKey("customerorderdetail.alert.orderconfirmationtitle.label"), GetTranslationForKey("generic.alert.ok.button"), null);
                        }
                    }
                }
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Steps a line's quantity by its Factor for the plus and minus buttons. Factor,
        /// HeaderVersion and Version must all be known, and CanAdd or CanCut must allow the
        /// direction; otherwise the tap is ignored. Exceptions are reported, not rethrown.
        /// </summary>
        private async Task ChangeQuantity(CustomerOrderLineViewModel orderLineToChange, QuantityChangeType quantityChangeType)
        {
            try
            {
                var orderlineId = int.TryParse(orderLineToChange.LineId, out int result) ? result : -1;

                if (orderLineToChange.Factor != null && orderLineToChange.HeaderVersion != null && orderLineToChange.Version != null)
                {
                    if (quantityChangeType == QuantityChangeType.Add && orderLineToChange.CanAdd)
                    {
                        // Refused when the result would exceed MaximumQuantity, or 10000 when none
                        // is set. Example: quantity 9996 with Factor 6 would reach 10002, so the
                        // quantity stays at 9996.
                        if (orderLineToChange.QuantityToOrder + orderLineToChange.Factor > orderLineToChange.MaximumQuantity.GetValueOrDefault(10000))
                        {
                            return;
                        }

                        orderLineToChange.QuantityToOrder = orderLineToChange.QuantityToOrder + orderLineToChange.Factor.Value;

                        await AddOrUpdateQuantity(orderLineToChange);
                    }
                    else if (quantityChangeType == QuantityChangeType.Remove && orderLineToChange.CanCut)
                    {
                        // A step below MinimumQuantity (0 when unset) drops the line straight to 0
                        // instead. Example: quantity 4, Factor 6, minimum 2 gives -2, which is
                        // below 2, so the quantity becomes 0.
                        if (orderLineToChange.QuantityToOrder - orderLineToChange.Factor < orderLineToChange.MinimumQuantity.GetValueOrDefault())
                        {
                            // Avoids a save when the line is already at zero.
                            if (orderLineToChange.QuantityToOrder != 0)
                            {
                                orderLineToChange.QuantityToOrder = 0;
                                await AddOrUpdateQuantity(orderLineToChange);
                            }

                            return;
                        }

                        orderLineToChange.QuantityToOrder = orderLineToChange.QuantityToOrder - orderLineToChange.Factor.Value;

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
        /// True from the start of a delayed save until that wait completes or is cancelled. Back
        /// checks it.
        /// </summary>
        private bool _delayIsTriggered;

        private CustomerOrderLineViewModel _selectedItem;

        private string _title;

        private ICommand _confirmOrderCommand;

        private CustomerOrderDetailViewModel _order;

        private ICommand _openFilterCommand;

        private ICommand _addProductCommand;

        private ICommand _manualChangeCommand;

        private ICommand _manualChangeCorrectionCommand;

        private ICommand _toggleOverlayCommand;

        private ICommand _addQuantityCommand;

        private ICommand _removeQuantityCommand;

        private ICommand _updateQuantityCommand;

        private bool _overlayInProgress;

        private ICommand _orderLineSelectedCommand;

        private ICommand _refreshCommand;

        private bool _isRefreshing;

        private DateTime? _countdownDate;

        private int _countdownDay;

        private int _countdownHour;

        private int _countdownMinute;

        private int _countdownSecond;

        private int _roundedQty;

        private Overlay _multiplesValidationOverlay;

        private string _multiplesQty;

        private string _suggestedQty;

        private string _previousQty;

        /// <summary>
        /// The line whose overlay ToggleOverlay opened most recently. When another line's overlay
        /// opens, this line is saved and closed.
        /// </summary>
        private CustomerOrderLineViewModel _previousItem;

        /// <summary>
        /// Delays saves per line. Each call swaps a fresh CancellationTokenSource into the line and
        /// cancels the previous one, then waits two seconds on the new token. Only a wait that runs
        /// to completion schedules SaveQuantity on the captured UI synchronization context. Taps at
        /// 0 s, 1 s and 1.5 s therefore produce one save at about 3.5 s, carrying the final
        /// quantity.
        /// </summary>
        private async Task AddOrUpdateQuantity(CustomerOrderLineViewModel obj)
        {
            try
            {
                _delayIsTriggered = true;

                // Interlocked.Exchange returns the previous source while installing the new one in
                // a single step, so each source is cancelled by the call that replaced it. Passing
                // by ref requires Cts to be a field.
                var oldCTS = Interlocked.Exchange(ref obj.Cts, new CancellationTokenSource());
                oldCTS.Cancel();

                // A cancelled token cancels Task.Delay. With OnlyOnRanToCompletion the
                // continuation is then cancelled too, and awaiting it throws into the catch below.
                // Only the outer continuation task is awaited, so this method can return before
                // SaveQuantity has finished.
                await Task.Delay(TimeSpan.FromMilliseconds(2000), obj.Cts.Token)
                    .ContinueWith(async (a) =>
                    {
                        _delayIsTriggered = false;

                        await SaveQuantity(obj);
                    }, CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.FromCurrentSynchronizationContext())
                    .ConfigureAwait(false);
            }
            catch
            {
                // obj.Cts is the newest source at this point. After overlapping taps, an older
                // cancelled wait leaves the flag set for the newer one. The flag is cleared only
                // when the newest wait itself was cancelled, for example by DirectSave or
                // SaveQuantity.
                if (obj.Cts.IsCancellationRequested)
                {
                    _delayIsTriggered = false;
                }
            }
        }

        /// <summary>
        /// Sends one line's changed quantity to the server and merges the result back into Order. A
        /// line that is already saving is skipped, so the delayed, direct and overlay paths cannot
        /// post the same line twice at once. Nothing is sent when the quantity equals
        /// OriginalQuantity or CanChangeQuantity is false. On success, header totals and version
        /// are copied onto Order and returned lines are matched by LineId. Otherwise the quantity
        /// reverts and a warning is shown.
        /// </summary>
        public async Task SaveQuantity(CustomerOrderLineViewModel obj)
        {
            if (obj.IsSaving)
            {
                return;
            }

            try
            {
                obj.ShowOverlay = false;

                obj.IsSaving = true;

                // Also stops a delayed wait started before this save, so the same change is not
                // sent again two seconds later.
                obj.Cts.Cancel();

                if (obj.OriginalQuantity != obj.QuantityToOrder && obj.CanChangeQuantity)
                {
                    var orderlineId = int.TryParse(obj.LineId, out int result) ? result : -1;

                    OrderDetail order = null;

                    if (obj.HeaderVersion != null && obj.Version != null)
                    {
                        try
                        {
                            // Sends the header and line versions with the new quantity. An
                            // exception from the service is swallowed, leaving order null, so it
                            // ends in the revert-and-warn branch below.
                            order = await _orderService.UpdateOrderLine(OrderDeliveryStatus.Required, orderlineId, obj.HeaderVersion.Value, obj.Version.Value, obj.QuantityToOrder);
                        }
                        catch (Exception)
                        {
                        }
                    }

                    if (order != null)
                    {
                        _refreshData = true;

                        // This reruns ReloadAndApplyFilters only when search text was present; an
                        // already empty search returns early in the setter.
                        SearchText = "";

                        Order.CurrencyKey = order.OrderHeader.CurrencyKey;
                        Order.SumLineCountWithQty = order.OrderHeader.SumLineCountWithQty;
                        Order.SumSu = order.OrderHeader.SumSu;
                        Order.SumPrice = order.OrderHeader.SumPrice;
                        Order.Version = order.OrderHeader.Version;

                        // Every line in the response is matched by LineId against the local
                        // groups. Only version, header version, quantities and the add, cut and
                        // fixed flags are overwritten; other local state is kept.
                        var updatedLines = order.DisplayGroups.SelectMany(x => x.OrderLines).ToList();

                        bool updated = false;

                        foreach (var line in updatedLines)
                        {
                            updated = false;

                            foreach (var displayGroup in Order.DisplayGroups)
                            {
                                foreach (var orderLine in displayGroup.OrderLines)
                                {
                                    if (orderLine.LineId == line.LineId)
                                    {
                                        orderLine.Version = line.Version;
                                        // Takes the header version just stored on Order, so later
                                        // saves of other lines send the current header version.
                                        orderLine.HeaderVersion = Order.Version;
                                        // QtyCloc is truncated to int, or 0 when missing. Setting
                                        // OriginalQuantity to the same value marks the line as
                                        // saved.
                                        orderLine.QuantityToOrder = (int)(line.CustomerOrderLine?.QtyCloc ?? 0);
                                        orderLine.OriginalQuantity = (int)(line.CustomerOrderLine?.QtyCloc ?? 0);
                                        orderLine.CanAdd = line.QuantityRuleSet?.AddSW ?? false;
                                        orderLine.CanCut = line.QuantityRuleSet?.CutSW ?? false;
                                        orderLine.Fixed = line.QuantityRuleSet?.FixSW ?? false;
                                        updated = true;
                                        break;
                                    }
                                }

                                // Stops scanning groups once the line has been found.
                                if (updated)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Reverts the displayed quantity to the last saved value before warning.
                        obj.QuantityToOrder = obj.OriginalQuantity;

                        await _dialogService.ShowAlertAsync(GetTranslationForKey("customerorderdetail.alert.cannotchangequantity.label"), GetTranslationForKey("generic.warning.warningtitle.label"), GetTranslationForKey("generic.alert.ok.button"));
                    }
                }
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex, new Dictionary<string, string> { { "LineId", obj?.LineId } });
            }
            finally
            {
                // Cleared in finally so a failed save does not block later saves of this line.
                obj.IsSaving = false;
            }
        }

        /// <summary>
        /// Loads the order and rebuilds the page state. Exceptions from the service are swallowed
        /// and leave orderData null, so a failed load keeps the current Order and its display
        /// unchanged. Errors while rebuilding are reported with the order id.
        /// </summary>
        private async Task GetOrderInformation(string orderType, string orderId, string custOrdGroupKey, bool refresh = false)
        {
            try
            {
                // Only one indicator shows: the full loading indicator for first loads and
                // reloads, the pull spinner for Refresh.
                IsLoading = !refresh;
                IsRefreshing = refresh;

                OrderDetail orderData = null;

                try
                {
                    orderData = await _orderService.GetSingleOrder(orderType, orderId, custOrdGroupKey);
                }
                catch (Exception)
                {
                }

                if (orderData != null)
                {
                    RefreshData(orderData);
                }
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex, new Dictionary<string, string> { { "orderId", orderId } });
            }
            finally
            {
                // Both indicators are reset whatever happened above.
                IsLoading = false;
                IsRefreshing = false;
            }
        }

        /// <summary>
        /// Hands the live Filter instance to the filter page. The edited filter comes back through
        /// ReverseInit.
        /// </summary>
        private async Task OpenFilter()
        {
            if (!_isOpening)
            {
                _isOpening = true;
                await PushPageModel<CustomerOrderDetailFilterPageModel>(Filter, true);
                _isOpening = false;
            }
        }

        /// <summary>
        /// Starts the one-second countdown at most once, only for a loaded order that shows a
        /// countdown, and only while CountdownDate is in the future. A null CountdownDate compares
        /// as false, so no timer starts.
        /// </summary>
        private void StartTimer()
        {
            if (_timerIsRunning)
            {
                return;
            }

            if (Order == null)
            {
                return;
            }

            if (!Order.ShowCustomerOrderCountdown)
            {
                return;
            }

            if (CountdownDate > DateTime.Now)
            {
                _timerIsRunning = true;

                // Device.StartTimer keeps calling the callback every second while it returns true.
                Device.StartTimer(TimeSpan.FromSeconds(1.0), () =>
                {
                    // Each component comes from its own subtraction against the current time.
                    // Example: 1 day, 2 h, 3 min and 4 s left gives Day 1, Hour 2, Minute 3,
                    // Second 4.
                    CountdownDay = (int)(CountdownDate - DateTime.Now)?.Days;

                    CountdownHour = (int)(CountdownDate - DateTime.Now)?.Hours;

                    CountdownMinute = (int)(CountdownDate - DateTime.Now)?.Minutes;

                    CountdownSecond = (int)(CountdownDate - DateTime.Now)?.Seconds;

                    // Raised explicitly so the text and seconds visibility refresh every tick,
                    // along with a TimerState binding.
                    RaisePropertyChanged(nameof(ShowSeconds));

                    RaisePropertyChanged(nameof(Countdown));

                    RaisePropertyChanged("TimerState");

                    // Once the date has passed, the callback returns false and the timer ends.
                    // ViewIsAppearing will not restart it, because CountdownDate is no longer in
                    // the future.
                    if (CountdownDate < DateTime.Now)
                    {
                        _timerIsRunning = false;
                    }

                    return _timerIsRunning;
                });
            }
        }

        /// <summary>
        /// Maps the service's OrderDetail into a new Order. Header fields are copied, and one group
        /// view model is built per server display group with one line view model per order line.
        /// Header state, version and order date are copied onto every line so each line can be
        /// saved on its own. Missing header or rule data becomes null, and missing flags and
        /// quantities become false or 0.
        /// </summary>
        private void RefreshData(OrderDetail order)
        {
            Order = new CustomerOrderDetailViewModel
            {
                CurrencyKey = order.OrderHeader?.CurrencyKey,
                SumLineCountWithQty = order.OrderHeader?.SumLineCountWithQty,
                SumPrice = order.OrderHeader?.SumPrice,
                SumSu = order.OrderHeader?.SumSu,
                CustomerOrderGroupKey = order.OrderHeader?.CustOrdGrpKey,
                OrderId = order.OrderHeader?.OrderId,
                OrderType = order.OrderHeader?.OrderType,
                CanBeConfirmed = order.OrderHeader?.CustomerOrder?.CanBeConfirmed,
                OrderDate = order.OrderHeader?.CustomerOrder?.OrderDate,
                StateKey = order.OrderHeader?.StateKey,
                ViewName = order.OrderHeader?.ViewName,
                Version = order.OrderHeader?.Version,
                DeliveryDate = order.OrderHeader?.DeliveryDate
            };

            foreach (var group in order.DisplayGroups)
            {
                var displayGroup = new CustomerOrderDisplayGroupViewModel
                {
                    DisplayGroupId = group.DisplayGroupId
                };

                foreach (var orderLine in group.OrderLines)
                {
                    displayGroup.OrderLines.Add(
                        new CustomerOrderLineViewModel
                        {
                            Version = orderLine.Version,
                            QuantityToOrder = (int)(orderLine.CustomerOrderLine?.QtyCloc ?? 0),
                            OriginalQuantity = (int)(orderLine.CustomerOrderLine?.QtyCloc ?? 0),
                            Factor = orderLine.QuantityRuleSet?.Factor,
                            Fixed = orderLine.QuantityRuleSet?.FixSW ?? false,
                            CanAdd = orderLine.QuantityRuleSet?.AddSW ?? false,
                            CanCut = orderLine.QuantityRuleSet?.CutSW ?? false,
                            HeaderStateKey = order.OrderHeader?.StateKey,
                            HeaderVersion = order.OrderHeader?.Version,
                            HeaderOrderDate = order.OrderHeader?.CustomerOrder?.OrderDate,
                            LineId = orderLine.LineId,
                            MaximumQuantity = orderLine.QuantityRuleSet?.MaximumQty,
                            MinimumQuantity = orderLine.QuantityRuleSet?.MinimumQty,
                            Origin = orderLine.Origin,
                            QuantityProposed = (int?)orderLine.CustomerOrderLine?.QtyProposed,
                            OrderException = orderLine.CustomerOrderLine?.OrderException,
                            DisplayGroupId = orderLine.DisplayGroupId,
                            LineType = orderLine.LineType,
                            Onhand = orderLine.CustomerOrderLine?.Onhand,
                            OpenQtyDeli = orderLine.CustomerOrderLine?.OpenQtyDeli,
                            Usage7days = orderLine.CustomerOrderLine?.Usage7days,
                            UsagePerDay = orderLine.CustomerOrderLine?.UsagePerDay,
                            Product = new OrderProductViewModel
                            {
                                LongDescription = orderLine.Product?.LongDescr,
                                SuKey = orderLine.Product?.SuKey,
                                AdditionalProductInfo = orderLine.Product?.AdditionalProductInfo,
                                CurrencyKey = orderLine.Product?.CurrencyKey,
                                DistTempGrpKey = orderLine.Product?.DistTempGrpKey,
                                Ind2SUConv = orderLine.Product?.Ind2SUConv,
                                IndUOMKey = orderLine.Product?.IndUOMKey,
                                IsPushSW = orderLine.Product?.IsPushSW,
                                IsROPSW = orderLine.Product?.IsROPSW,
                                PricePerSU = orderLine.Product?.PricePerSU,
                                RemainBBDDays = orderLine.Product?.RemainBBDDays,
                                SortKey = orderLine.Product?.SortKey,
                                SuUOMKey = orderLine.Product?.SuUOMKey,
                                DisplaySuKey = orderLine.Product?.DisplaySuKey
                            }
                        });
                }

                Order.DisplayGroups.Add(displayGroup);
            }

            // The filter's line and group lists are refilled from the new order. The
            // null-conditional calls skip any list the filter does not hold.
            _filter.OrderLines?.Clear();
            _filter.DisplayGroups?.Clear();
            foreach (var group in Order.DisplayGroups)
            {
                _filter.DisplayGroups?.Add(group.DisplayGroupId);
                _filter.OrderLines?.AddRange(group.OrderLines);
            }

            // Reapplying here keeps the user's search and filter settings across every reload.
            ReloadAndApplyFilters();

            RaisePropertyChanged("ShowCustomerOrderConfirm");
        }

        /// <summary>
        /// Rebuilds DisplayGroups from the whole Order, not from the currently displayed lines, so
        /// lines hidden earlier can reappear when the filter changes. Each group keeps only
        /// matching lines, sorted by the chosen field, and groups left empty are dropped. It also
        /// refreshes CountdownDate and notifies Filter and HasData.
        /// </summary>
        private void ReloadAndApplyFilters()
        {
            var groups = new List<Grouping<string, CustomerOrderLineViewModel>>();
            // Groups appear in DisplayGroupKey order, while the grouping key shown to the view is
            // DisplayGroupId.
            foreach (var group in Order.DisplayGroups.OrderBy(x => x.DisplayGroupKey))
            {
                // An empty FilteredDisplayGroups means that every group is included.
                if (Filter.FilteredDisplayGroups.Count == 0 || Filter.FilteredDisplayGroups.Contains(group.DisplayGroupId))
                {
                    // A line passes when its description, DisplaySuKey or SuKey contains the
                    // search text case-insensitively; when no temperature zone is active or its
                    // DistTempGrpKey equals an active zone's key; and when the zero switches allow
                    // its quantity. Example: with only IsNotEqualToZero set, a quantity 0 line is
                    // dropped and a quantity 6 line kept. With both switches set, any quantity of
                    // 0 or more passes.
                    var lines = group.OrderLines.Where(x =>
                        (x.Product.LongDescription.ToLowerInvariant().Contains(Filter.SearchString.ToLowerInvariant()) ||
                         (!string.IsNullOrEmpty(x.Product.DisplaySuKey) && x.Product.DisplaySuKey.ToLowerInvariant().Contains(Filter.SearchString.ToLowerInvariant())) || x.Product.SuKey.ToLowerInvariant().Contains(Filter.SearchString.ToLowerInvariant())) &&
                        (Filter.TempZones.All(z => z.IsActive == false) || Filter.TempZones.Any(z => z.IsActive && x.Product.DistTempGrpKey == z.Key)) &&
                        ((Filter.IsEqualToZero == false && Filter.IsNotEqualToZero == false)
                        || (x.QuantityToOrder == 0 && Filter.IsEqualToZero)
                        || (x.QuantityToOrder > 0 && Filter.IsNotEqualToZero)));

                    // If SortField matches none of these cases, lines keep their order from the
                    // server.
                    switch (Filter.SortField)
                    {
                        case OrderSortOption.OpeningTime:
                            lines = Filter.SortDirection == SortDirection.Ascending
                                ? lines.OrderBy(c => c.Product.SortKey)
                                : lines.OrderByDescending(c => c.Product.SortKey);
                            break;

                        case OrderSortOption.ProductIdentifier:
                            lines = Filter.SortDirection == SortDirection.Ascending
                                ? lines.OrderBy(c => c.Product.SuKey)
                                : lines.OrderByDescending(c => c.Product.SuKey);
                            break;

                        case OrderSortOption.Quantity:
                            lines = Filter.SortDirection == SortDirection.Ascending
                                ? lines.OrderBy(c => c.QuantityToOrder)
                                : lines.OrderByDescending(c => c.QuantityToOrder);
                            break;

                        case OrderSortOption.Description:
                            lines = Filter.SortDirection == SortDirection.Ascending
                                ? lines.OrderBy(c => c.Product.LongDescription)
                                : lines.OrderByDescending(c => c.Product.LongDescription);
                            break;

                        case OrderSortOption.Price:
                            lines = Filter.SortDirection == SortDirection.Ascending
                                ? lines.OrderBy(c => c.Product.PricePerSU)
                                : lines.OrderByDescending(c => c.Product.PricePerSU);
                            break;

                        case OrderSortOption.Temperature:
                            lines = Filter.SortDirection == SortDirection.Ascending
                                ? lines.OrderBy(c => c.Product.DistTempGrpKey)
                                : lines.OrderByDescending(c => c.Product.DistTempGrpKey);
                            break;
                    }

                    if (lines.Any())
                    {
                        groups.Add(new Grouping<string, CustomerOrderLineViewModel>(group.DisplayGroupId, lines.ToList()));
                    }
                }
            }

            // The bound collection is updated in place rather than replaced.
            if (groups.Any())
            {
                DisplayGroups.ReplaceRange(groups);
            }
            else
            {
                DisplayGroups.Clear();
            }

            // The order date also feeds the countdown. An order without a date is reported, and
            // the countdown keeps its previous target.
            if (Order.OrderDate != null)
            {
                CountdownDate = Order.OrderDate.Value;
            }
            else
            {
                _errorReportingService.ReportError(new InvalidOperationException("Error in ReloadAndApplyFilters"), new Dictionary<string, string> { { "OrderId", Order?.OrderId } });
            }

            // Raised because the collection was changed in place, which does not run the
            // DisplayGroups setter.
            RaisePropertyChanged("Filter");
            RaisePropertyChanged(nameof(HasData));
        }

        /// <summary>
        /// Opens the add-product page with the current Order while the order still allows adding
        /// products; otherwise shows the order-already-confirmed warning.
        /// </summary>
        private async Task AddProductToOrder()
        {
            if (Order.ShowCustomerOrderAddProducts)
            {
                await PushPageModel<CustomerOrderAddProductPageModel>(Order);
            }
            else
            {
                await _dialogService.ShowAlertAsync(GetTranslationForKey("customerorderdetail.alert.orderalreadyconfirmed.label"), GetTranslationForKey("generic.warning.warningtitle.label"), GetTranslationForKey("generic.alert.ok.button"));
            }
        }

        /// <summary>
        /// Cancels the line's pending delayed wait so it cannot save a second time, then saves at
        /// once.
        /// </summary>
        private async Task DirectSave(CustomerOrderLineViewModel obj)
        {
            obj.Cts.Cancel();

            await SaveQuantity(obj);
        }

        /// <summary>
        /// A tap on a line first commits another line's open quantity overlay by saving it. Only
        /// when no other overlay is open, and this line's own overlay is closed, does the tap open
        /// the line detail page. A tap elsewhere therefore ends an inline edit instead of
        /// navigating.
        /// </summary>
        private async Task OrderLineSelected(CustomerOrderLineViewModel line)
        {
            if (DisplayGroups.SelectMany(x => x.Items).Any(x => x.ShowOverlay && line != x))
            {
                // Only the first such line is saved per tap. SaveQuantity also hides its overlay.
                var overlayLineToClose = DisplayGroups.SelectMany(x => x.Items).FirstOrDefault(x => x.ShowOverlay && line != x);

                // A line that is still saving is left alone, and the tap does nothing further.
                if (!overlayLineToClose.IsSaving)
                {
                    await DirectSave(overlayLineToClose);
                }
            }
            else if (!line.ShowOverlay && !_isOpening)
            {
                _isOpening = true;
                await PushPageModel<CustomerOrderLineDetailPageModel>(line);
                _isOpening = false;
            }
        }

        /// <summary>
        /// Opens or closes the inline quantity overlay for a line that is unlocked and changeable.
        /// Opening it first deals with the line opened before. A line without a Version yet starts
        /// at its Factor with a delayed save. An existing line starts from its saved quantity,
        /// dropping unsaved edits.
        /// </summary>
        private async Task ToggleOverlay(CustomerOrderLineViewModel obj)
        {
            try
            {
                if (IsOverlayInProgress)
                {
                    return;
                }

                // The flag and ChangeCanExecute disable the command during the awaits below. The
                // finally block re-enables it even if a save throws.
                IsOverlayInProgress = true;

                ((Command)ToggleOverlayCommand).ChangeCanExecute();

                if (!obj.IsLocked && obj.CanChangeQuantity)
                {
                    if (!obj.ShowOverlay)
                    {
                        // First overlay opened on this page: there is no earlier line to save.
                        if (_previousItem == null)
                        {
                            _previousItem = obj;
                        }
                        else
                        {
                            // A previous line that is still saving is neither saved nor closed
                            // here, but is still replaced as _previousItem.
                            if (!_previousItem.IsSaving)
                            {
                                _previousItem.Cts.Cancel();

                                // Only a changed quantity is sent. The overlay is closed just
                                // below either way.
                                if (_previousItem.OriginalQuantity != _previousItem.QuantityToOrder)
                                {
                                    await SaveQuantity(_previousItem);
                                }

                                if (!(_previousItem is null))
                                {
                                    _previousItem.ShowOverlay = false;
                                }
                            }

                            _previousItem = obj;
                        }
                    }

                    // Toggling an open overlay closes it without saving in this method.
                    obj.ShowOverlay = !obj.ShowOverlay;

                    if (obj.ShowOverlay)
                    {
                        if (obj.Version == null)
                        {
                            // Example: a new line with Factor 6 starts at 6 and is saved two
                            // seconds later unless it changes again.
                            obj.QuantityToOrder = obj.Factor.GetValueOrDefault();

                            await AddOrUpdateQuantity(obj);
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
                ((Command)ToggleOverlayCommand).ChangeCanExecute();
            }
        }

        /// <summary>
        /// Handles a quantity typed into a line. An increase is refused when CanAdd is false, and a
        /// decrease when CanCut is false. A non-negative multiple of Factor is saved at once; any
        /// other value opens the multiples validation overlay. Example: with Factor 4, typing 8
        /// saves 8, and typing 10 opens the overlay suggesting 12.
        /// </summary>
        private async Task ManualChangeQuantity(int item1, object item2)
        {
            if (item2 is CustomerOrderLineViewModel source)
            {
                // Set before validation so the overlay and the correction command work on this
                // line.
                SelectedItem = source;
            }
            else
            {
                return;
            }

            if (!source.CanAdd && item1 > source.QuantityToOrder)
            {
                // Runs the setter twice while leaving the stored quantity unchanged, then closes
                // the inline overlay without saving.
                source.QuantityToOrder -= 1;
                source.QuantityToOrder += 1;
                source.ShowOverlay = false;
                return;
            }

            if (!source.CanCut && item1 < source.QuantityToOrder)
            {
                source.QuantityToOrder -= 1;
                source.QuantityToOrder += 1;
                source.ShowOverlay = false;
                return;
            }

            // Typing 0 passes, because 0 % Factor is 0. With a null Factor the comparisons are
            // false, so every typed value goes to the validation overlay.
            if (item1 >= 0 && (source.Factor == 1 || item1 % source.Factor == 0 || source.Factor == 1))
            {
                source.QuantityToOrder = item1;
                await SaveQuantity(source);
            }
            else
            {
                // The inline overlay is hidden before the validation overlay is shown.
                source.ShowOverlay = false;
                ShowMultiplesValidationOverlay(item1);
            }
        }

        /// <summary>
        /// Applies the quantity chosen on the validation overlay to SelectedItem, runs the setter
        /// twice to fire change handling, and saves. As an async void method it reports its own
        /// errors. The overlay is hidden even when saving fails.
        /// </summary>
        private async void ManualChangeCorrectionQty(int qty)
        {
            try
            {
                SelectedItem.QuantityToOrder = qty;
                SelectedItem.QuantityToOrder -= 1;
                SelectedItem.QuantityToOrder += 1;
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
        /// Restarts the countdown when the page appears again; StartTimer ignores the call if the
        /// timer is already running. It also subscribes to connection restoration, which
        /// ViewIsDisappearing removes again, so there is one subscription per visible period.
        /// </summary>
        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            base.ViewIsAppearing(sender, e);

            if (Order != null)
            {
                StartTimer();
            }

            ConnectionRestored += CustomerOrderDetailPageModel_ConnectionRestored;
        }

        protected override void ViewIsDisappearing(object sender, EventArgs e)
        {
            base.ViewIsDisappearing(sender, e);

            // Makes the timer callback return false on its next tick.
            _timerIsRunning = false;

            ConnectionRestored -= CustomerOrderDetailPageModel_ConnectionRestored;
        }

        /// <summary>
        /// Reloads the order after the base page signals a restored connection, reporting any
        /// failure with the order id.
        /// </summary>
        protected async void CustomerOrderDetailPageModel_ConnectionRestored(object sender, EventArgs e)
        {
            try
            {
                await GetOrderInformation(Order.OrderType, Order.OrderId, Order.CustomerOrderGroupKey);
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex, new Dictionary<string, string> { { "orderId", Order?.OrderId } });
            }
        }

        /// <summary>
        /// Fills the overlay labels for SelectedItem: the required multiple, a suggested quantity
        /// and the previously saved quantity. It then styles the header and shows the overlay. The
        /// title and overlay are shown even when SelectedItem is null.
        /// </summary>
        private void ShowMultiplesValidationOverlay(int item1)
        {
            OverlayTitle = GetTranslationForKey("productcatalog.title.multiplesvalidation.label");

            if (!(SelectedItem is null))
            {
                // Rounds the typed value up to the next multiple of Factor. Example: 10 with
                // Factor 4 gives ceiling(2.5) = 3, times 4 = 12. A null Factor makes the division
                // null, so the ?? falls back to 1.
                decimal ceiling = Math.Ceiling((decimal)item1 / SelectedItem.Factor ?? 1);
                var roundedQuantity = ceiling * SelectedItem.Factor;
                int rounded = (int)(roundedQuantity ?? 0);
                // A result of 0, for example typed -3 with Factor 4 (ceiling of -0.75 is 0), is
                // replaced by Factor itself.
                RoundedQty = rounded != 0 ? rounded : SelectedItem.Factor.GetValueOrDefault();
                MultiplesQty = $"{SelectedItem.Factor} {SelectedItem.Product.SuUOMKey}";
                SuggestedQty = $"{RoundedQty} {SelectedItem.Product.SuUOMKey}";
                PreviousQty = $"{SelectedItem.OriginalQuantity} {SelectedItem.Product.SuUOMKey}";
            }

            HasLightOverlayHeader = true;

            OverlayHeaderBackgroundColor = ResourceFinder.Get<Color>("medium_blue");

            ShowOverlay(MultiplesValidationOverlay);
        }

        /// <summary>
        /// Builds the multiples validation overlay from the page's local resource named
        /// MultiplesValidation, using the product overlay template.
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
