/*
 * Drives the detail page for one customer order line. The user can raise or lower the quantity in
 * steps or type one in, and the page sends it to the order service, counts down to the order
 * header's date and lists the line's change log. Init must run first with a
 * CustomerOrderLineViewModel, since the commands and methods read OrderLine. Step taps pass
 * through a two-second debounce in AddOrUpdateQuantity before SaveQuantity posts. A typed quantity
 * that is a multiple of the line's Factor is saved at once, and any other opens an overlay
 * offering a rounded-up amount. SaveQuantity posts the gap between NewQuantity and
 * OrderLine.QuantityToOrder, serialises overlapping saves through IsChangingQuantity and
 * _saveQueued, and copies versions, quantities and rule flags back from the response.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Talteto.Models.Enums;
using Talteto.Models.Restaurant.Orders;
using Talteto.Models.Shared.BusinessChangelogs;
using Talteto.Shared.Controls.Overlays;
using Talteto.Shared.Helpers;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Services.Restaurant.Interfaces;
using ElroVo.ViewModels;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;

namespace ElroVo.PageModels.Restaurant
{
    /// <summary>
    /// NewQuantity holds the quantity being edited, while OrderLine.QuantityToOrder only changes
    /// when a save response comes back.
    /// </summary>
    public class CustomerOrderLineDetailPageModel : BasePageModel
    {
        /// <summary>
        /// The timer callback returns this value, so setting it false (on disappearing or once the
        /// date passes) stops the timer at its next tick; Init also checks it so a second timer is
        /// not started while one runs.
        /// </summary>
        bool _timerIsRunning;
        readonly IOrderService _orderService;
        readonly IBusinessChangeLogService _changeLogService;
        /// <summary>
        /// Set after a save succeeds; Back then hands the updated OrderLine to the previous page
        /// instead of null.
        /// </summary>
        bool _changesMade;
        /// <summary>
        /// Debounce token for AddOrUpdateQuantity; each step tap swaps in a new source and cancels
        /// the old one.
        /// </summary>
        CancellationTokenSource _cts = new CancellationTokenSource();
        /// <summary>
        /// True from a step tap until a two-second wait completes; while set, Back does not leave
        /// the page, so a pending step change is not dropped.
        /// </summary>
        bool _delayIsTriggered;
        /// <summary>
        /// Marks that SaveQuantity was called during an in-flight save, so the running save calls
        /// SaveQuantity again when it ends.
        /// </summary>
        bool _saveQueued;
        CustomerOrderLineViewModel _orderLine;
        DateTime? _countdownDate;
        int _countdownDay;
        int _countdownHour;
        int _countdownMinute;
        int _countdownSecond;
        int _roundedQty;
        string _multiplesQty;
        string _suggestedQty;
        string _previousQty;
        ObservableCollection<BusinessChangelogItem> _changeLog = new ObservableCollection<BusinessChangelogItem>();
        bool _isLoadingChangeLog;
        Command _manualChangeCorrectionCommand;

        bool _isChangingQuantity;
        int _newQuantity;

        Overlay _multiplesValidationOverlay;

        public CustomerOrderLineViewModel OrderLine
        {
            get => _orderLine;
            set
            {
                if (Equals(_orderLine, value))
                {
                    return;
                }
                _orderLine = value;
                RaisePropertyChanged();
            }
        }

        public ObservableCollection<BusinessChangelogItem> ChangeLog
        {
            get => _changeLog;
            set
            {
                if (Equals(_changeLog, value))
                {
                    return;
                }
                _changeLog = value;
                RaisePropertyChanged(nameof(ShowChangeLog));
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// Hidden while the log loads or when it has no items; both ChangeLog and
        /// IsLoadingChangeLog raise this name when they change.
        /// </summary>
        public bool ShowChangeLog => ChangeLog.Count > 0 && !IsLoadingChangeLog;
        public Command AddQuantityCommand { get; }
        public Command RemoveQuantityCommand { get; }
        public Command SaveQuantityCommand { get; }
        public Command ManualChangeCommand { get; }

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
                RaisePropertyChanged();
            }
        }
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
                // Changing days or hours alters which units the view shows, so the Show flags are
                // raised as well.
                RaisePropertyChanged(nameof(ShowDays));
                RaisePropertyChanged(nameof(ShowHours));
                RaisePropertyChanged(nameof(ShowMinutes));
                RaisePropertyChanged(nameof(ShowSeconds));
                RaisePropertyChanged();
            }
        }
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
                RaisePropertyChanged(nameof(ShowHours));
                RaisePropertyChanged(nameof(ShowMinutes));
                RaisePropertyChanged(nameof(ShowSeconds));
                RaisePropertyChanged();
            }
        }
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
                RaisePropertyChanged();
            }
        }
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
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The flags pick at most two units: with 2 days left, days and hours show; with 0 days and
        /// 3 hours, hours and minutes; with 0 days and 0 hours, minutes and seconds.
        /// </summary>
        public bool ShowDays => CountdownDay > 0;
        public bool ShowHours => CountdownDay > 0 || CountdownDay == 0 && CountdownHour > 0;
        public bool ShowMinutes => CountdownDay == 0 && CountdownHour >= 0;
        public bool ShowSeconds => CountdownDay == 0 && CountdownHour == 0;

        /// <summary>
        /// Quantity offered in the multiples overlay, set by ShowMultiplesValidationOverlay and
        /// shown through SuggestedQty.
        /// </summary>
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
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Overlay display strings, each a number followed by the product's unit key.
        /// </summary>
        public string MultiplesQty
        {
            get => _multiplesQty;
            set
            {
                if (string.Equals(_multiplesQty, value))
                {
                    return;
                }
                _multiplesQty = value;
                RaisePropertyChanged();
            }
        }
        public string SuggestedQty
        {
            get => _suggestedQty;
            set
            {
                if (string.Equals(_suggestedQty, value))
                {
                    return;
                }
                _suggestedQty = value;
                RaisePropertyChanged();
            }
        }
        public string PreviousQty
        {
            get => _previousQty;
            set
            {
                if (string.Equals(_previousQty, value))
                {
                    return;
                }
                _previousQty = value;
                RaisePropertyChanged();
            }
        }
        public bool IsLoadingChangeLog
        {
            get => _isLoadingChangeLog;
            set
            {
                if (_isLoadingChangeLog == value)
                {
                    return;
                }
                _isLoadingChangeLog = value;
                RaisePropertyChanged(nameof(ShowChangeLog));
                RaisePropertyChanged();
            }
        }
        public Command ManualChangeCorrectionCommand
        {
            get => _manualChangeCorrectionCommand;
            set
            {
                if (Equals(_manualChangeCorrectionCommand, value))
                {
                    return;
                }
                _manualChangeCorrectionCommand = value;
                RaisePropertyChanged();
            }
        }
        public bool IsChangingQuantity
        {
            get
            {
                return _isChangingQuantity;
            }
            set
            {
                if (_isChangingQuantity == value)
                {
                    return;
                }
                _isChangingQuantity = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// Setting the current value raises nothing, so callers decrement then increment it to
        /// force PropertyChanged and make bound views re-read the value after a rejected entry.
        /// </summary>
        public int NewQuantity
        {
            get
            {
                return _newQuantity;
            }
            set
            {
                if (_newQuantity == value)
                {
                    return;
                }
                _newQuantity = value;
                RaisePropertyChanged();
            }
        }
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
                RaisePropertyChanged();
            }
        }

        public CustomerOrderLineDetailPageModel(
            IOrderService orderService,
            IBusinessChangeLogService changeLogService)
        {
            _orderService = orderService;
            _changeLogService = changeLogService;

            // Item1 of the tuple is the typed quantity. Failures are reported here because the
            // async lambda has no caller to observe them.
            ManualChangeCommand = new Command<Tuple<int, object>>(async x =>
            {
                try
                {
                    await ManualChangeQuantity(x.Item1, x.Item2);
                }
                catch (Exception ex)
                {
                    _errorReportingService.ReportError(ex);
                }
            });

            // The step commands are enabled from OrderLine.CanAdd and OrderLine.CanCut;
            // ChangeQuantity checks the same flags again before changing NewQuantity.
            AddQuantityCommand = new Command(async x =>
            {
                await ChangeQuantity(QuantityChangeType.Add);
            }, x => OrderLine.CanAdd);

            RemoveQuantityCommand = new Command(async x =>
            {
                await ChangeQuantity(QuantityChangeType.Remove);
            }, x => OrderLine.CanCut);

            SaveQuantityCommand = new Command(async x =>
            {
                try
                {
                    await SaveQuantity();
                }
                catch (Exception ex)
                {
                    _errorReportingService.ReportError(ex);
                }
            });

            // Receives the quantity accepted in the multiples overlay as its int parameter.
            ManualChangeCorrectionCommand = new Command<int>(val =>
            {
                ManualChangeCorrectionQty(val);
            });

            // NewQuantity ends unchanged, but the decrement and increment raise PropertyChanged,
            // so the entry shows the stored quantity again instead of the rejected one.
            CloseOverlayCommand = new Command(() =>
            {
                IsOverlayVisible = false;
                NewQuantity--;
                NewQuantity++;
            });
        }

        public override void Init(object initData)
        {
            base.Init(initData);

            // Any other initData leaves OrderLine unset.
            if (initData is CustomerOrderLineViewModel data)
            {
                OrderLine = (CustomerOrderLineViewModel)initData;

                // Starting NewQuantity at the ordered quantity means SaveQuantity posts nothing
                // until the user changes it.
                NewQuantity = OrderLine.QuantityToOrder;

                // The countdown and the change log are only set up when the header has an order
                // date.
                if (OrderLine.HeaderOrderDate != null)
                {
                    CountdownDate = OrderLine.HeaderOrderDate;
                    // A date already past starts no timer.
                    if (!_timerIsRunning && CountdownDate > DateTime.Now)
                    {
                        _timerIsRunning = true;

                        Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                        {
                            // Each tick splits the time left into parts; with 1 day, 2 hours, 5
                            // minutes and 30 seconds left these become 1, 2, 5 and 30.
                            CountdownDay = (CountdownDate - DateTime.Now).Value.Days;
                            CountdownHour = (CountdownDate - DateTime.Now).Value.Hours;
                            CountdownMinute = (CountdownDate - DateTime.Now).Value.Minutes;
                            CountdownSecond = (CountdownDate - DateTime.Now).Value.Seconds;

                            RaisePropertyChanged(nameof(ShowDays));
                            RaisePropertyChanged(nameof(ShowHours));
                            RaisePropertyChanged(nameof(ShowMinutes));
                            RaisePropertyChanged(nameof(ShowSeconds));

                            // Once the date passes, the timer stops and the page is popped with
                            // true as its data.
                            if (CountdownDate < DateTime.Now)
                            {
                                _timerIsRunning = false;
                                PopPageModel(true);
                            }

                            return _timerIsRunning;
                        });
                    }

                    // Not awaited, so the page is usable while the log loads.
                    LoadChangeLog();
                }
            }
        }

        async Task ChangeQuantity(QuantityChangeType quantityChangeType)
        {
            try
            {
                int.TryParse(OrderLine.LineId, out int lineId);

                //use factor to multiply as well
                if (OrderLine.Factor == null || OrderLine.HeaderVersion == null || OrderLine.Version == null)
                {
                    // Without Factor there is no step size, and without the versions SaveQuantity
                    // would skip the post, so the tap does nothing.
                    return;
                }

                //Maximum order quantity defaults to 10,000 when none is given
                if (quantityChangeType == QuantityChangeType.Add && OrderLine.CanAdd)
                {
                    // Example with no maximum: NewQuantity 9996 and Factor 6 would give 10002,
                    // above 10000, so the tap is ignored.
                    if (NewQuantity + OrderLine.Factor.Value > (OrderLine.MaximumQuantity ?? 10000))
                    {
                        return;
                    }
                    NewQuantity = NewQuantity + OrderLine.Factor.Value;
                    // Waits two seconds for further taps before saving.
                    await AddOrUpdateQuantity();
                }
                else if (quantityChangeType == QuantityChangeType.Remove && OrderLine.CanCut)
                {
                    // A step below the minimum (0 if none) drops to 0 instead. Example:
                    // NewQuantity 8, Factor 6, minimum 4 gives 2 < 4, so NewQuantity becomes 0. If
                    // it is already 0, nothing is saved.
                    if (NewQuantity - OrderLine.Factor.Value < OrderLine.MinimumQuantity.GetValueOrDefault())
                    {
                        if(NewQuantity != 0)
                        {
                            NewQuantity = 0;
                            await AddOrUpdateQuantity();
                        }
                        return;
                    }
                    NewQuantity = NewQuantity - OrderLine.Factor.Value;
                    await AddOrUpdateQuantity();
                }
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
            }
        }

        async Task ManualChangeQuantity(int item1, object item2)
        {
            // Rejects an increase on a line that cannot be added to, and below a decrease on a
            // line that cannot be cut; the decrement and increment make the view drop the typed
            // value and show NewQuantity again.
            if (!OrderLine.CanAdd && item1 > OrderLine.QuantityToOrder)
            {
                NewQuantity--;
                NewQuantity++;
                return;
            }

            if (!OrderLine.CanCut && item1 < OrderLine.QuantityToOrder)
            {
                NewQuantity--;
                NewQuantity++;
                return;
            }

            //Divided qty validation is done here
            if (item1 >= 0 && (OrderLine.Factor == 1 || (item1 % OrderLine.Factor) == 0 || OrderLine.Factor == 1))
            {
                // Example with Factor 6: 12 is saved at once, without the debounce, while 14 or
                // any negative number goes to the overlay. A null Factor never passes, since the
                // remainder is then null.
                NewQuantity = item1;
                await SaveQuantity();
                return;
            }

            // The line's own overlay flag is cleared before the multiples overlay opens.
            OrderLine.ShowOverlay = false;
            ShowMultiplesValidationOverlay(item1);
        }

        /// <summary>
        /// Being async void, it catches its own exceptions; the overlay closes in the finally
        /// whether the save succeeds or fails.
        /// </summary>
        async void ManualChangeCorrectionQty(int qty)
        {
            try
            {
                NewQuantity = qty;
                // The decrement and increment raise PropertyChanged even when qty equals the old
                // NewQuantity, so the entry shows the accepted value.
                NewQuantity--;
                NewQuantity++;
                await SaveQuantity();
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

        async Task AddOrUpdateQuantity()
        {
            try
            {
                // Set before the wait so Back refuses to leave while a change is pending; only a
                // completed wait clears it.
                _delayIsTriggered = true;
                // Exchange stores the new source and returns the old one, whose cancellation ends
                // the previous tap's wait.
                Interlocked.Exchange(ref _cts, new CancellationTokenSource()).Cancel();
                // Debounce: every tap cancels the previous 2-second wait and starts a new one, so
                // only the last tap in a burst saves. A cancelled wait throws
                // TaskCanceledException, which the cancellation catch swallows, and OnlyOnRanToCompletion
                // keeps its continuation from running.
                await Task.Delay(TimeSpan.FromMilliseconds(2000), _cts.Token)
                  .ContinueWith(async (t) =>
                  {
                      // Runs on the captured synchronization context, so this flag and
                      // SaveQuantity's property changes happen on the thread that called this
                      // method.
                      _delayIsTriggered = false;
                      await SaveQuantity();
                  }, CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion,
                  TaskScheduler.FromCurrentSynchronizationContext()).Unwrap().ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {

            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
            }
        }

        /// <summary>
        /// Public method  to post to the service
        /// </summary>
        public async Task SaveQuantity()
        {
            // A save requested while another is in flight is sent again once that save ends.
            if (IsChangingQuantity)
            {
                // The running save's finally block sees this flag and posts again with whatever
                // NewQuantity is then.
                _saveQueued = true;
                return;
            }
            try
            {
                // Posts only when NewQuantity differs from the ordered quantity, the line allows
                // changes and both versions are known; otherwise no request is made.
                if (NewQuantity != OrderLine.QuantityToOrder && !IsChangingQuantity && OrderLine.CanChangeQuantity
                    && OrderLine.HeaderVersion != null && OrderLine.Version != null)
                {
                    IsChangingQuantity = true;

                    // An unparsable LineId is sent as -1.
                    int lineId = int.TryParse(OrderLine.LineId, out int lineIdParsed)
                      ? lineIdParsed
                      : -1;

                    //PUT
                    var lineDetails = await _orderService.UpdateOrderLine(OrderDeliveryStatus.PUT, lineId, OrderLine.HeaderVersion.Value, OrderLine.Version.Value, NewQuantity);

                    if (lineDetails != null)
                    {
                        // Only the first order line of the first display group is read; a response
                        // with no groups or no lines leaves OrderLine and NewQuantity as they are.
                        if (lineDetails.DisplayGroups.Any() && lineDetails.DisplayGroups.FirstOrDefault()!.OrderLines.Any())
                        {
                            var orderLine = lineDetails.DisplayGroups.FirstOrDefault().OrderLines.FirstOrDefault();

                            // The returned header and line versions replace the stored ones, so
                            // the next save sends the versions from the latest response.
                            OrderLine.HeaderVersion = lineDetails.OrderHeader.Version;
                            OrderLine.Version = orderLine.Version;

                            // Original and ordered quantity both take the server's quantity (0 if
                            // null), and the add, cut and fixed flags are refreshed from the
                            // response's rule set, which can change what the step commands allow.
                            OrderLine.OriginalQuantity = (int) (orderLine.CustomerOrderLine.QtyCloc ?? 0);
                            OrderLine.QuantityToOrder = (int) (orderLine.CustomerOrderLine.QtyCloc ?? 0);
                            OrderLine.CanAdd = orderLine.QuantityRuleSet.AddSW ?? false;
                            OrderLine.CanCut = orderLine.QuantityRuleSet.CutSW ?? false;
                            OrderLine.Fixed = orderLine.QuantityRuleSet.FixSW ?? false;

                            _changesMade = true;

                            // Reloaded so the log includes this change; not awaited.
                            LoadChangeLog();
                        }
                    }
                    else
                    {
                        // A null response puts NewQuantity back to the ordered quantity before the
                        // alert, so the page does not show an unsaved value.
                        NewQuantity = OrderLine.QuantityToOrder;
                        await _dialogService.ShowAlertAsync(GetTranslationForKey("customerorderlinedetail.alert.cannotchangequantity.label"), GetTranslationForKey("generic.warning.warningtitle.label"),
                          GetTranslationForKey("generic.alert.ok.button"));
                    }
                }
            }
            finally
            {
                // Cleared before the queued save runs; otherwise that call would only queue itself
                // again.
                IsChangingQuantity = false;
                RaisePropertyChanged(nameof(IsChangingQuantity));
                if (_saveQueued)
                {
                    _saveQueued = false;
                    // The repeat compares NewQuantity with the QuantityToOrder just stored, so it
                    // posts only if the user changed the quantity again during the first save.
                    await SaveQuantity();
                }
            }
        }

        protected override async Task Back(object data)
        {
            // A back request during a save or a pending debounce wait is ignored, so the page
            // stays until the change is stored.
            if (!IsChangingQuantity && !_delayIsTriggered)
            {
                _cts?.Cancel();

                // The previous page gets the updated OrderLine only after at least one successful
                // save, otherwise null.
                await PopPageModel(_changesMade ? OrderLine : null);
            }
        }

        async Task LoadChangeLog()
        {
            try
            {
                IsLoadingChangeLog = true;
                RaisePropertyChanged(nameof(ShowChangeLog));
                // Loads the entries for this line by LineId and LineType.
                var items = await _changeLogService.GetBusinessChangeLog(OrderLine.LineId, OrderLine.LineType);

                foreach (var item in items)
                {
                    // Each entry gets the product's unit key for display.
                    item.UnitOfMeasurement = OrderLine.Product!.SuUOMKey;
                }

                // Sorted newest first, so the last item is the oldest and is the one marked
                // IsFirst. Example: entries generated at t1 < t2 < t3 come out as t3, t2, t1, and
                // t1 is flagged.
                items = items.OrderByDescending(x => x.DateGenerated).ToList();

                var first = items.LastOrDefault();
                if (first != null)
                {
                    first.IsFirst = true;
                }

                // A new collection replaces the old one, and its setter raises ShowChangeLog.
                ChangeLog = new ObservableCollection<BusinessChangelogItem>(items);
            }
            finally
            {
                // Reset in finally so a failed load does not leave ShowChangeLog false.
                IsLoadingChangeLog = false;
                RaisePropertyChanged(nameof(ShowChangeLog));
            }
        }

        protected override void ViewIsDisappearing(object sender, EventArgs e)
        {
            base.ViewIsDisappearing(sender, e);
            // Stops the countdown timer at its next tick.
            _timerIsRunning = false;
        }

        void ShowMultiplesValidationOverlay(int item1)
        {
            OverlayTitle = GetTranslationForKey("productcatalog.title.multiplesvalidation.label");

            if (OrderLine != null)
            {
                // Rounds up to the next multiple of Factor. Example: 14 with Factor 6 gives 14/6 =
                // 2.33, ceiling 3, so 18. A null Factor counts as 1.
                int wholeNumber = (int)(Math.Ceiling(item1 / (decimal)(OrderLine.Factor ?? 1)) * (OrderLine.Factor ?? 1));

                // A result of 0 is replaced by Factor (0 if null) so the suggestion is not zero.
                // Example: -5 with Factor 6 gives a ceiling of -0.83, which is 0, so 6 is offered.
                RoundedQty = wholeNumber == 0 ? OrderLine.Factor.GetValueOrDefault() : wholeNumber;
                MultiplesQty = $"{OrderLine.Factor} {OrderLine.Product.SuUOMKey}";
                SuggestedQty = $"{RoundedQty} {OrderLine.Product.SuUOMKey}";
                // PreviousQty shows OriginalQuantity, which SaveQuantity updates after each save.
                PreviousQty = $"{OrderLine.OriginalQuantity} {OrderLine.Product.SuUOMKey}";
            }

            HasLightOverlayHeader = true;
            OverlayHeaderBackgroundColor = ResourceFinder.Get<Color>("medium_blue");
            // Shows the overlay built in SetupOverlays.
            ShowOverlay(MultiplesValidationOverlay);
        }

        protected override void SetupOverlays()
        {
            base.SetupOverlays();
            // Builds the overlay from the page resource named MultiplesValidation inside the
            // product overlay template; ShowMultiplesValidationOverlay displays it.
            MultiplesValidationOverlay = new Overlay
            {
                Template = new ControlTemplate(typeof(ProductOverlayTemplate)),
                Content = ResourceFinder.GetLocalResource<View>(CurrentPage, "MultiplesValidation")
            };
        }
    }
}
