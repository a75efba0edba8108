/*
 * Drives the screen for editing one distribution order line's quantity. Init takes a line view
 * model, seeds NewQuantity from its RevisedAmount, starts a one-second countdown toward Ponor that
 * closes the page once it passes, and loads the change log. Stepper taps move NewQuantity by the
 * line's Factor and debounce the server save by two seconds through AddOrUpdateQuantity, while
 * typed quantities are checked against the Factor multiple and either saved at once or answered
 * with a rounding overlay. SaveQuantity keeps one update request in flight, copies the returned
 * versions and rules back onto OrderLine, and reloads the change log. Back is ignored while a save
 * or debounce is pending, and otherwise returns the line to the caller only if something changed.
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
using Xamarin.Forms;

namespace ElroVo.PageModels.Restaurant
{
    public class DistributionOrderLineDetailPageModel : BasePageModel
    {
        /// <summary>
        /// Keeps a second countdown timer from starting. The timer callback returns this flag, so
        /// setting it false (on expiry or when the view disappears) stops the timer on its next
        /// tick.
        /// </summary>
        private bool _timerIsRunning;
        private readonly IOrderService _orderService;
        private readonly IBusinessChangeLogService _changeLogService;
        /// <summary>
        /// Set only after the server accepts an update. Back hands OrderLine to the previous page
        /// when this is true and null otherwise.
        /// </summary>
        private bool _changesMade;
        /// <summary>
        /// True from the moment a stepper tap starts the debounce until the delay completes. Back
        /// refuses to leave while it is set.
        /// </summary>
        private bool _delayIsTriggered;
        /// <summary>
        /// Set when SaveQuantity is called during a running save. The running save's finally block
        /// clears it and runs exactly one more save with the latest NewQuantity.
        /// </summary>
        private bool _saveQueued;

        private DistributionOrderLineViewModel _orderLine;

        /// <summary>
        /// Decreasable is raised as well because it reads the line's flags.
        /// </summary>
        public DistributionOrderLineViewModel OrderLine
        {
            get { return _orderLine; }
            set
            {
                if (Equals(_orderLine, value))
                {
                    return;
                }

                _orderLine = value;
                RaisePropertyChanged(nameof(Decreasable));
                RaisePropertyChanged(nameof(OrderLine));
            }
        }


        private ObservableCollection<BusinessChangelogItem> _changeLog = new ObservableCollection<BusinessChangelogItem>();

        public ObservableCollection<BusinessChangelogItem> ChangeLog
        {
            get { return _changeLog; }
            set
            {
                if (Equals(_changeLog, value))
                {
                    return;
                }

                _changeLog = value;
                RaisePropertyChanged(nameof(ShowChangeLog));
                RaisePropertyChanged(nameof(ChangeLog));
            }
        }
        /// <summary>
        /// Hidden while a load is running, even if items from an earlier load are still in the
        /// collection.
        /// </summary>
        public bool ShowChangeLog => ChangeLog.Count > 0 && !IsLoadingChangeLog;
        private DateTime? _countdownDate;

        public DateTime? CountdownDate
        {
            get { return _countdownDate; }
            set
            {
                if (Equals(_countdownDate, value))
                {
                    return;
                }

                _countdownDate = value;

                RaisePropertyChanged(nameof(CountdownDate));
            }
        }

        private int _countdownDay;

        /// <summary>
        /// All four Show flags are raised because each of them depends on the day count.
        /// </summary>
        public int CountdownDay
        {
            get { return _countdownDay; }
            set
            {
                if (_countdownDay == value)
                {
                    return;
                }

                _countdownDay = value;
                RaisePropertyChanged(nameof(ShowDays));
                RaisePropertyChanged(nameof(ShowHours));
                RaisePropertyChanged(nameof(ShowMinutes));
                RaisePropertyChanged(nameof(ShowSeconds));
                RaisePropertyChanged(nameof(CountdownDay));
            }
        }

        private int _countdownHour;

        public int CountdownHour
        {
            get { return _countdownHour; }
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
                RaisePropertyChanged(nameof(CountdownHour));
            }
        }

        private int _countdownMinute;

        public int CountdownMinute
        {
            get { return _countdownMinute; }
            set
            {
                if (_countdownMinute == value)
                {
                    return;
                }

                _countdownMinute = value;

                RaisePropertyChanged(nameof(CountdownMinute));
            }
        }

        private int _countdownSecond;

        public int CountdownSecond
        {
            get { return _countdownSecond; }
            set
            {
                if (_countdownSecond == value)
                {
                    return;
                }

                _countdownSecond = value;

                RaisePropertyChanged(nameof(CountdownSecond));
            }
        }

        /// <summary>
        /// Example: 1 day 3 h left shows days and hours only. 0 days 2 h shows hours and minutes. 0
        /// days 0 h shows minutes and seconds.
        /// </summary>
        public bool ShowDays => CountdownDay > 0;

        public bool ShowHours => CountdownDay > 0 || CountdownDay == 0 && CountdownHour > 0;

        public bool ShowMinutes => CountdownDay == 0 && CountdownHour >= 0;

        public bool ShowSeconds => CountdownDay == 0 && CountdownHour == 0;
        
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

        /// <summary>
        /// Swapped for a fresh source on every stepper tap, so only the latest two-second delay can
        /// finish. Back cancels it before leaving.
        /// </summary>
        private CancellationTokenSource _cts = new CancellationTokenSource();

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

        private bool _isLoadingChangeLog;
        public bool IsLoadingChangeLog
        {
            get { return _isLoadingChangeLog; }
            set
            {
                if (_isLoadingChangeLog == value)
                {
                    return;
                }

                _isLoadingChangeLog = value;
                RaisePropertyChanged(nameof(ShowChangeLog));
                RaisePropertyChanged(nameof(IsLoadingChangeLog));
            }
        }
        

        public Command AddQuantityCommand { get; }
        public Command RemoveQuantityCommand { get; }
        public Command SaveQuantityCommand { get; }
        public Command ManualChangeCommand { get; }

        private Command _manualChangeCorrectionCommand;

        public Command ManualChangeCorrectionCommand
        {
            get { return _manualChangeCorrectionCommand; }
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

        private bool _isChangingQuantity;

        public bool IsChangingQuantity
        {
            get { return _isChangingQuantity; }
            set
            {
                if (_isChangingQuantity == value)
                {
                    return;
                }

                _isChangingQuantity = value;
                RaisePropertyChanged(nameof(IsChangingQuantity));
            }
        }

        private int _newQuantity;
        public int NewQuantity
        {
            get { return _newQuantity; }
            set
            {
                if (_newQuantity == value)
                {
                    return;
                }

                _newQuantity = value;
                RaisePropertyChanged(nameof(Decreasable));
                RaisePropertyChanged(nameof(NewQuantity));
            }
        }

        private Overlay _multiplesValidationOverlay;

        public Overlay MultiplesValidationOverlay
        {
            get { return _multiplesValidationOverlay; }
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
        /// Example with CanCut false and OriginalQuantity 10: NewQuantity 12 passes the first
        /// clause, while NewQuantity 10 fails it. With CanCut true the first clause always passes.
        /// The line must also allow quantity changes and be neither locked nor saving.
        /// </summary>
        public bool Decreasable
        {
            get
            {
                return (!OrderLine.CanCut && OrderLine.OriginalQuantity != NewQuantity || OrderLine.CanCut) &&
                       OrderLine.CanChangeQuantity && 
                       !OrderLine.IsLocked &&
                       !OrderLine.IsSaving;
            }
        }

        public DistributionOrderLineDetailPageModel(IOrderService orderService, IBusinessChangeLogService changeLogService)
        {
            _orderService = orderService;
            _changeLogService = changeLogService;

            // Item1 of the tuple is the quantity the user typed. Exceptions are reported rather
            // than thrown, because the command lambda is async.
            ManualChangeCommand =
                new Command<Tuple<int, object>>(async x =>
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

            // Both stepper commands move the quantity by one Factor through ChangeQuantity. They
            // are enabled by the line's CanAdd and CanCut flags.
            AddQuantityCommand =
                new Command(async x => { await ChangeQuantity(QuantityChangeType.Addition); },
                    x => OrderLine.CanAdd);

            RemoveQuantityCommand =
                new Command(async x => { await ChangeQuantity(QuantityChangeType.Subtract); },
                    x => OrderLine.CanCut);

            SaveQuantityCommand =
                new Command(async x =>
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

            ManualChangeCorrectionCommand =
                new Command<int>((val) => { ManualChangeCorrectionQty(val); });


            // Stepping NewQuantity down and back up leaves its value unchanged but raises
            // PropertyChanged twice. This makes bindings re-read it, which replaces whatever
            // rejected text the overlay was shown for.
            CloseOverlayCommand = new Command(() =>
            {
                IsOverlayVisible = false;
                NewQuantity -= 1;
                NewQuantity += 1;
            });
        }



        /// <summary>
        /// Does nothing beyond the base call unless initData is a DistributionOrderLineViewModel.
        /// </summary>
        public override void Init(object initData)
        {
            base.Init(initData);

            if (initData is DistributionOrderLineViewModel)
            {
                OrderLine = initData as DistributionOrderLineViewModel;

                // A null RevisedAmount starts the editor at 0.
                NewQuantity = (int?) OrderLine.RevisedAmount ?? 0;

                if (OrderLine.Ponor != null)
                {
                    CountdownDate = OrderLine.Ponor;
                    // The timer is started only when the deadline is still in the future and no
                    // timer is already running.
                    if (!_timerIsRunning && CountdownDate > DateTime.Now)
                    {
                        _timerIsRunning = true;
                        // Each tick recomputes the remaining span. Example: 1 d 2 h 3 m 4 s left
                        // sets Day 1, Hour 2, Minute 3, Second 4. Once the deadline has passed,
                        // the timer stops and the page is popped with true.
                        Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                        {
                            CountdownDay = (CountdownDate - DateTime.Now).Value.Days;

                            CountdownHour = (CountdownDate - DateTime.Now).Value.Hours;

                            CountdownMinute = (CountdownDate - DateTime.Now).Value.Minutes;

                            CountdownSecond = (CountdownDate - DateTime.Now).Value.Seconds;
                            RaisePropertyChanged(nameof(ShowDays));
                            RaisePropertyChanged(nameof(ShowHours));
                            RaisePropertyChanged(nameof(ShowMinutes));
                            RaisePropertyChanged(nameof(ShowSeconds));

                            if (CountdownDate < DateTime.Now)
                            {
                                _timerIsRunning = false;

                                PopPageModel(true);
                            }

                            return _timerIsRunning;
                        });
                    }
                }
                // Not awaited, so the change log loads while the page is already usable.
                LoadChangeLog();
            }
        }

        /// <summary>
        /// Steps NewQuantity by one Factor, but only when Factor, HeaderVersion and Version are all
        /// present. Otherwise the tap is silently ignored.
        /// </summary>
        private async Task ChangeQuantity(QuantityChangeType quantityChangeType)
        {
            try
            {
                int.TryParse(OrderLine.LineId, out var lineId);

                if (OrderLine.Factor != null && OrderLine.HeaderVersion != null && OrderLine.Version != null)
                {
                    if (quantityChangeType == QuantityChangeType.Addition && OrderLine.Increasable)
                    {
                        
                        // The upper bound is MaximumQuantity, or 10000 when that is null. Example
                        // with Factor 6: from 9996 the step to 10002 is refused and NewQuantity
                        // stays unchanged.
                        if (NewQuantity + OrderLine.Factor.Value > (OrderLine.MaximumQuantity ?? 10000))
                        {
                            return;
                        }
                        
                        // The displayed quantity changes at once. The server update waits for the
                        // debounce.
                        NewQuantity += OrderLine.Factor.Value;
                        await AddOrUpdateQuantity();
                       
                    }

                    else if (quantityChangeType == QuantityChangeType.Subtract && Decreasable)
                    {
                        // The lower bound is MinimumQuantity, or 0 when that is null. Example with
                        // Factor 6: from 4 the step to -2 is refused.
                        if (NewQuantity - OrderLine.Factor.Value < (OrderLine.MinimumQuantity ?? 0))
                        {
                            return;
                        }
                        
                        NewQuantity -= OrderLine.Factor.Value;
                        await AddOrUpdateQuantity();
                    }
                }
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
            }
        }

        /// <summary>
        /// Handles a typed quantity. A rise on a non-increasable line, or a drop on a
        /// non-decreasable line, is undone by nudging NewQuantity so the field shows the current
        /// value again.
        /// </summary>
        private async Task ManualChangeQuantity(int item1, object item2)
        {
            if (!OrderLine.Increasable)
            {
                if (item1 > OrderLine.RevisedAmount)
                {
                    NewQuantity -= 1;
                    NewQuantity += 1;
                    return;
                }                
            }

            if (!OrderLine.Decreasable)
            {
                if (item1 < OrderLine.RevisedAmount)
                {
                    NewQuantity -= 1;
                    NewQuantity += 1;
                    return;
                }
            }

            // Accepts only non-negative multiples of Factor. Example with Factor 6: 12 is saved
            // immediately, while 10 opens the multiples overlay. A null Factor makes every
            // comparison false, so the overlay is shown.
            if (item1 >= 0 &&
                (OrderLine.Factor == 1 || item1 % OrderLine.Factor == 0 || OrderLine.Factor == 1))
            {
                NewQuantity = item1;
                await SaveQuantity();
               
            }
            else
            {
                // Clears the line's own overlay flag before the multiples overlay opens.
                OrderLine.ShowOverlay = false;
                ShowMultiplesValidationOverlay(item1);
            }
        }

        /// <summary>
        /// Applies the quantity picked in the multiples overlay and saves it. The nudge refreshes
        /// the bound field even when qty equals the current value. The overlay is closed whether or
        /// not the save succeeds.
        /// </summary>
        private async void ManualChangeCorrectionQty(int qty)
        {
            try
            {
                NewQuantity = qty;
                NewQuantity -= 1;
                NewQuantity += 1;                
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


      

        /// <summary>
        /// Debounces stepper saves. Each call cancels the previous delay, whose continuation is
        /// limited to OnlyOnRanToCompletion and so never runs. Example: taps at 0 s, 1 s and 2.5 s
        /// produce a single save at about 4.5 s.
        /// </summary>
        private async Task AddOrUpdateQuantity()
        {
            try
            {
                _delayIsTriggered = true;
                
                Interlocked.Exchange(ref _cts, new CancellationTokenSource()).Cancel();
                // _cts is read after the exchange, so this delay is tied to the new source. The
                // continuation runs on the UI synchronization context.
                await Task.Delay(TimeSpan.FromMilliseconds(2000), _cts.Token).ContinueWith(async a =>
                {
                    // Cleared only when the delay actually completes. A cancelled wait leaves the
                    // flag to the newer call that set it again.
                    _delayIsTriggered = false;
                    await SaveQuantity();
                }, CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.FromCurrentSynchronizationContext()).Unwrap().ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {

            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
            }

        }

        public async Task SaveQuantity()
        {
            // Only one update request is in flight at a time. A call during a save is sent again
            // once that save ends.
            if (IsChangingQuantity)
            {
                _saveQueued = true;
                return;
            }
            try
            {
                // The request is skipped when NewQuantity already equals RevisedAmount. This makes
                // a queued rerun with an unchanged value a no-op.
                if (NewQuantity != (int) OrderLine.RevisedAmount && !IsChangingQuantity &&
                    OrderLine.CanChangeQuantity)
                {
                    IsChangingQuantity = true;
                    // A LineId that does not parse is sent as -1.
                    var lineId = int.TryParse(OrderLine.LineId, out var l) ? l : -1;
                    var updatedOrder = await _orderService.UpdateOrderLine(OrderDeliveryStatus.Planned, lineId,
                        OrderLine.HeaderVersion.Value, OrderLine.Version.Value, NewQuantity);

                    if (updatedOrder != null)
                    {


                        // The update is read from the first line of the first display group. The
                        // new header and line versions are stored there so the next update is sent
                        // against the current versions.
                        if (updatedOrder.DisplayGroups.Any() && updatedOrder.DisplayGroups.FirstOrDefault().OrderLines.Any())
                        {
                            var updatedOrderDisplayGroup = updatedOrder.DisplayGroups.FirstOrDefault();
                            var orderLine = updatedOrderDisplayGroup.OrderLines.FirstOrDefault();

                            OrderLine.HeaderVersion = updatedOrder.OrderHeader.Version;
                            OrderLine.Version = orderLine.Version;
                            OrderLine.RevisedAmount = (int) orderLine.DistributionOrderLine.RevisedAmount.GetValueOrDefault();
                            OrderLine.OrderedAmount = (int)orderLine.DistributionOrderLine.OrderedAmount.GetValueOrDefault();
                            OrderLine.LastRevisedAmount = (int)orderLine.DistributionOrderLine.LastRevisedAmount.GetValueOrDefault();
                            OrderLine.TotalUpdates = orderLine.DistributionOrderLine.TotalUpdates.GetValueOrDefault();
                            OrderLine.CanAdd = orderLine.QuantityRuleSet.AddSW.GetValueOrDefault();
                            OrderLine.CanCut = orderLine.QuantityRuleSet.CutSW.GetValueOrDefault();
                            OrderLine.Fixed = orderLine.QuantityRuleSet.FixSW;

                            // The Add and Cut rules are refreshed from the server response, so
                            // stepper limits follow the latest rule set.
                            _changesMade = true;
                            
                            RaisePropertyChanged(nameof(OrderLine));
                            // Not awaited. The refreshed log appears when the load finishes.
                            LoadChangeLog();
                        }
                        
                    }
                    else
                    {
                        // A null response rolls NewQuantity back to the server amount before the
                        // alert is shown.
                        NewQuantity = (int) OrderLine.RevisedAmount;
                        await _dialogService.ShowAlertAsync(
                            GetTranslationForKey("distributionorderlinedetail.alert.cannotchangequantity.label"),
                            GetTranslationForKey("generic.warning.warningtitle.label"),
                            GetTranslationForKey("generic.alert.ok.button"));
                    }
                }
            }
            finally
            {
                // The finally block runs even when the service throws, so the busy flag is always
                // released and any queued save still runs.
                IsChangingQuantity = false;
                RaisePropertyChanged(nameof(IsChangingQuantity));
                if (_saveQueued)
                {
                    _saveQueued = false;
                    await SaveQuantity();
                }
            }
        }

        /// <summary>
        /// While a save or debounce is pending, the back action is dropped and the user has to go
        /// back again. Otherwise the pending delay is cancelled and the page is popped.
        /// </summary>
        protected override async Task Back(object data)
        {
            if (!IsChangingQuantity && !_delayIsTriggered)
            {
                _cts?.Cancel();
                
                await PopPageModel(_changesMade ? OrderLine : null);
            }

            
        }

        /// <summary>
        /// Stamps every entry with the product's SuUOMKey and orders the entries newest first.
        /// Replacing the whole collection makes the ChangeLog setter raise ShowChangeLog.
        /// </summary>
        private async Task LoadChangeLog()
        {
            try
            {
                IsLoadingChangeLog = true;
                RaisePropertyChanged(nameof(ShowChangeLog));
                var changeLog = await _changeLogService.GetBusinessChangeLog(OrderLine.LineId, OrderLine.LineType);

                foreach (var log in changeLog)
                {
                    log.UnitOfMeasurement = OrderLine.Product.SuUOMKey;
                }

                ChangeLog =
                    new ObservableCollection<BusinessChangelogItem>(changeLog.OrderByDescending(x => x.DateGenerated)
                        .ToList());
            }
            finally
            {
                // Runs even if the service throws, so the loading state never stays on.
                IsLoadingChangeLog = false;
                RaisePropertyChanged(nameof(ShowChangeLog));
            }
        }

        protected override void ViewIsDisappearing(object sender, EventArgs e)
        {
            base.ViewIsDisappearing(sender, e);
            // Stops the countdown on its next tick, so a closed page is not popped again later by
            // the timer.
            _timerIsRunning = false;
        }

        /// <summary>
        /// Suggests the next multiple of Factor at or above the typed value. Example with Factor 6
        /// and an input of 10: ceiling(10/6)=2, times 6 gives 12. An input of -3 rounds to 0 and is
        /// replaced by the Factor itself, 6.
        /// </summary>
        private void ShowMultiplesValidationOverlay(int item1)
        {
            OverlayTitle = GetTranslationForKey("productcatalog.title.multiplesvalidation.label");


            if (OrderLine != null)
            {
                var roundedQty = (int) (Math.Ceiling(item1 / (decimal?) OrderLine.Factor ?? 1) *
                                        (OrderLine.Factor ?? 1));
                RoundedQty = roundedQty == 0 ? OrderLine.Factor.GetValueOrDefault() : roundedQty;
                MultiplesQty = $"{OrderLine.Factor} {OrderLine.Product.SuUOMKey}";
                SuggestedQty = $"{RoundedQty} {OrderLine.Product.SuUOMKey}";
                // The previous quantity shown is OriginalQuantity, not the current RevisedAmount.
                PreviousQty = $"{OrderLine.OriginalQuantity} {OrderLine.Product.SuUOMKey}";
            }

            HasLightOverlayHeader = true;
            OverlayHeaderBackgroundColor = ResourceFinder.Get<Color>("medium_blue");

            ShowOverlay(MultiplesValidationOverlay);
        }

        /// <summary>
        /// Builds the multiples overlay from the page's local resource "MultiplesValidation", so
        /// CurrentPage must already be available when this runs.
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
