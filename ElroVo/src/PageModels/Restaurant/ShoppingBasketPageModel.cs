/*
 * Drives the shopping basket page: it loads basket lines for a delivery-date window, turns them
 * into one tab per date with items grouped by customer order, lets the user change, remove or
 * clear lines, and submits the basket as orders. Quantity clicks go through ChangeQuantity and
 * ChangeBasketQuantity, which wait two seconds so that ChangeBasket sends one update. ChangeBasket
 * hands zero quantities to RemoveFromBasket, and both patch BasketItems and BasketTotals from the
 * service reply. RefreshShoppingCart reloads the data, then calls AddDeliveryDates and StartTimer,
 * whose one-second timer re-reads TimerState until the earliest order deadline passes.
 * _previousItem, _delayIsTriggered and each item's IsSaving and Cts coordinate the open item
 * overlay, pending saves and back navigation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Talteto.Models.Enums;
using Talteto.Models.Restaurant.ShoppingBasket;
using Talteto.Shared.Services.Restaurant.Interfaces;
using MvvmHelpers;
using Xamarin.Forms;
using ElroVo.ViewModels;
using System.Threading;
using Talteto.Shared.Helpers;
using Talteto.Shared.Services.Shared.Interfaces;
using Talteto.Shared.Controls.Overlays;
using System.Windows.Input;
using Xamarin.Essentials;
using Plugin.SimpleAudioPlayer;
using Xamarin.CommunityToolkit.Extensions;
using ElroVo.Helpers;

namespace ElroVo.PageModels.Restaurant
{
    /// <summary>
    /// Page model for the basket; navigation, overlays, dialogs, translations, error reporting and
    /// the IsSaving, IsLoading and overlay properties used throughout come from BasePageModel.
    /// </summary>
    public class ShoppingBasketPageModel : BasePageModel
    {
        /// <summary>
        /// True while a Device timer started by StartTimer is ticking; it keeps a second timer from
        /// starting, and setting it to false makes the running timer stop at its next tick.
        /// </summary>
        private bool _timerIsRunning;
        /// <summary>
        /// Number of days after the delivery date that RefreshShoppingCart requests; with a
        /// delivery date of the 3rd, lines up to the 13th are included.
        /// </summary>
        private const int ORDER_WINDOW_DAYS = 10;
        /// <summary>
        /// Backing field of DeliveryDate; RefreshShoppingCart reads it directly and loads nothing
        /// while it is null, so no data appears until a date is assigned.
        /// </summary>
        private DateTime? deliveryDate;
        private readonly IShoppingBasketService _shoppingService;
        private readonly IAnalyticsService _analyticsService;
        /// <summary>
        /// Item whose overlay was most recently opened through ToggleOverlay; it is flushed and
        /// closed when another item's overlay opens, and reset to null after a single removal or
        /// after clearing the basket.
        /// </summary>
        private ShoppingBasketViewModel _previousItem;
        /// <summary>
        /// True from the moment a quantity click starts the two-second wait until the wait ends or
        /// a save finishes; Back ignores navigation while it is set, so a pending change is not
        /// dropped by leaving the page.
        /// </summary>
        private bool _delayIsTriggered;

        #region Properties

        private ShoppingBasketViewModel selectedItem;
        /// <summary>
        /// Item that manual quantity entry works on; ManualChangeQuantity sets it, and
        /// ShowMultiplesValidationOverlay and ManualChangeCorrectionQty read it.
        /// </summary>
        public ShoppingBasketViewModel SelectedItem
        {
            get { return selectedItem; }
            set
            {
                if (Equals(selectedItem, value)) return;
                selectedItem = value;
                RaisePropertyChanged(nameof(SelectedItem));
            }
        }

        /// <summary>
        /// Tomorrow's date with the current time of day, recomputed on every read.
        /// </summary>
        public DateTime FirstAvailableDay => DateTime.Now.AddDays(1);

        /// <summary>
        /// Null assignments are ignored, so the date can be changed but never cleared; any new date
        /// raises the change and starts a full reload, which is not awaited, so the setter returns
        /// before the basket has loaded.
        /// </summary>
        public  DateTime? DeliveryDate 
        {
            get => deliveryDate;
            set
            {
                if (deliveryDate == value) return;

                if (value.HasValue)
                {
                    bool flag = deliveryDate != value;
                    if (flag)
                    {
                        deliveryDate = value;
                        RaisePropertyChanged(nameof(DeliveryDate));
                        RefreshShoppingCart(true, true);
                    }

                }
            }
        }

        /// <summary>
        /// Derives the countdown stage from the hours left until CountdownDate by comparing them
        /// with the numeric value of each TimerState member in turn and taking the first one
        /// exceeded. It also sets OverlayImage to the matching image name as a side effect, except
        /// when there is no countdown, where Full is returned and the image is left as it was.
        /// </summary>
        public TimerState TimerState
        {
            get
            {
                if (CountdownDate == null)
                {
                    return TimerState.Full;
                }

                // Negative once the deadline has passed, which falls through every check to the
                // red image and Empty.
                var timeLeft = ((DateTime)CountdownDate - DateTime.Now).TotalHours;

                if (timeLeft > (int)TimerState.Full)
                {
                    OverlayImage = "timer_full";
                    return TimerState.Full;
                }

                if (timeLeft > (int)TimerState.NinetyPercent)
                {
                    OverlayImage = "timer_green";
                    return TimerState.NinetyPercent;
                }

                if (timeLeft > (int)TimerState.SeventyFivePercent)
                {
                    OverlayImage = "timer_yellow";
                    return TimerState.SeventyFivePercent;
                }

                if (timeLeft > (int)TimerState.FiftyPercent)
                {
                    OverlayImage = "timer_orange";
                    return TimerState.FiftyPercent;
                }

                OverlayImage = "timer_red";
                return TimerState.Empty;
            }
         }

        private bool orderTimerRanOut;
        public bool OrderTimerRanOut
        {
            get => orderTimerRanOut;
            set
            {
                if (orderTimerRanOut == value) return;
                orderTimerRanOut = value;
                RaisePropertyChanged(nameof(OrderTimerRanOut));
            }
        }

        private bool isRefreshing;
        public bool IsRefreshing
        {
            get => isRefreshing;
            set
            {
                if (isRefreshing == value) return;
                isRefreshing = value;
                RaisePropertyChanged(nameof(IsRefreshing));
            }
        }

        private DateTime? countdownDate;
        public DateTime? CountdownDate
        {
            get => countdownDate;
            set
            {
                if (countdownDate == value) return;
                countdownDate = value;
                // TimerState is computed from this value, so its change is raised too, which makes
                // bindings re-read it and refresh OverlayImage.
                RaisePropertyChanged(nameof(TimerState));
                RaisePropertyChanged(nameof(CountdownDate));
            }
        }

        private BasketOrderDeliveryDatesHeader basketItems;
        /// <summary>
        /// Basket as returned by the service: delivery dates holding customer orders holding order
        /// lines, plus a separate list of lines in error. The setter is private, and the removal
        /// and update code changes its lists and lines in place.
        /// </summary>
        public BasketOrderDeliveryDatesHeader BasketItems
        {
            get => basketItems;
            private set
            {
                if (Equals(basketItems, value)) return;
                basketItems = value;
                RaisePropertyChanged(nameof(BasketItems));
            }
        }

        private BasketOrderHeader basketTotals;
        /// <summary>
        /// Basket totals; the private setter replaces the whole object on reload or after
        /// AddToOrder, while ChangeBasket and RemoveFromBasket overwrite its fields and raise the
        /// change themselves.
        /// </summary>
        public BasketOrderHeader BasketTotals
        {
            get => basketTotals;
            private set
            {
                if (Equals(basketTotals, value)) return;
                basketTotals = value;
                RaisePropertyChanged(nameof(BasketTotals));
            }
        }

        private ShoppingBasketDateViewModel selectedDate;
        /// <summary>
        /// Tab currently shown; SwitchDate keeps it in step with the IsSelected flags on
        /// DeliveryDates.
        /// </summary>
        public ShoppingBasketDateViewModel SelectedDate
        {
            get => selectedDate;
            set
            {
                if (Equals(selectedDate, value)) return;
                selectedDate = value;
                RaisePropertyChanged(nameof(SelectedDate));
            }
        }

        private ObservableRangeCollection<ShoppingBasketDateViewModel> deliveryDates;
        public ObservableRangeCollection<ShoppingBasketDateViewModel> DeliveryDates
        {
            get => deliveryDates;
            // Replacing the collection also raises HasMultipleDeliveryDates, but adding to or
            // clearing an existing collection does not, which is why callers raise it themselves
            // afterwards.
            set
            {
                if (Equals(deliveryDates, value)) return;
                deliveryDates = value;
                RaisePropertyChanged(nameof(HasMultipleDeliveryDates));
                RaisePropertyChanged(nameof(DeliveryDates));
            }
        }

        /// <summary>
        /// True with two or more tabs, and the error tab counts as one of them.
        /// </summary>
        public bool HasMultipleDeliveryDates => DeliveryDates != null && DeliveryDates.Count > 1;

        private ICommand toggleOverlayCommand;
        public ICommand ToggleOverlayCommand
        {
            get => toggleOverlayCommand;
            set 
            {
                if (Equals(toggleOverlayCommand, value)) return;
                toggleOverlayCommand = value;
                RaisePropertyChanged(nameof(ToggleOverlayCommand));
            }
        }

        private ICommand addQuantityCommand;
        public ICommand AddQuantityCommand
        {
            get => addQuantityCommand;
            set 
            {
                if (Equals(addQuantityCommand, value)) return;
                addQuantityCommand = value;
                RaisePropertyChanged(nameof(AddQuantityCommand));
            }
        }

        private ICommand removeQuantityCommand;
        public ICommand RemoveQuantityCommand
        {
            get => removeQuantityCommand;
            set 
            {
                if (Equals(removeQuantityCommand, value)) return;
                removeQuantityCommand = value;
                RaisePropertyChanged(nameof(RemoveQuantityCommand));
            }
        }

        private ICommand directSaveCommand;
        public ICommand DirectSaveCommand
        {
            get => directSaveCommand;
            set 
            {
                if (Equals(directSaveCommand, value)) return;
                directSaveCommand = value;
                RaisePropertyChanged(nameof(DirectSaveCommand));
            }
        }

        private ICommand saveToBasketCommand;
        public ICommand SaveToBasketCommand
        {
            get => saveToBasketCommand;
            set 
            {
                if (Equals(saveToBasketCommand, value)) return;
                saveToBasketCommand = value;
                RaisePropertyChanged(nameof(SaveToBasketCommand));
            }
        }

        private ICommand removeFromBasketCommand;
        public ICommand RemoveFromBasketCommand
        {
            get => removeFromBasketCommand;
            set 
            {
                if (Equals(removeFromBasketCommand, value)) return;
                removeFromBasketCommand = value;
                RaisePropertyChanged(nameof(RemoveFromBasketCommand));
            }
        }

        private ICommand switchDateCommand;
        public ICommand SwitchDateCommand
        {
            get => switchDateCommand;
            set 
            {
                if (Equals(switchDateCommand, value)) return;
                switchDateCommand = value;
                RaisePropertyChanged(nameof(SwitchDateCommand));
            }
        }

        private ICommand addToOrderCommand;
        public ICommand AddToOrderCommand
        {
            get => addToOrderCommand;
            set 
            {
                if (Equals(addToOrderCommand, value)) return;
                addToOrderCommand = value;
                RaisePropertyChanged(nameof(AddToOrderCommand));
            }
        }

        private ICommand refreshCommand;
        public ICommand RefreshCommand
        {
            get => refreshCommand;
            set 
            {
                if (Equals(refreshCommand, value)) return;
                refreshCommand = value;
                RaisePropertyChanged(nameof(RefreshCommand));
            }
        }

        private ICommand showOrderInfoCommand;
        public ICommand ShowOrderInfoCommand
        {
            get => showOrderInfoCommand;
            set 
            {
                if (Equals(showOrderInfoCommand, value)) return;
                showOrderInfoCommand = value;
                RaisePropertyChanged(nameof(ShowOrderInfoCommand));
            }
        }

        private ICommand manualChangeCommand;
        public ICommand ManualChangeCommand
        {
            get => manualChangeCommand;
            set 
            {
                if (Equals(manualChangeCommand, value)) return;
                manualChangeCommand = value;
                RaisePropertyChanged(nameof(ManualChangeCommand));
            }
        }

        private ICommand manualChangeCorrectionCommand;
        public ICommand ManualChangeCorrectionCommand
        {
            get => manualChangeCorrectionCommand;
            set
            {
                if (Equals(manualChangeCorrectionCommand, value)) return;
                manualChangeCorrectionCommand = value;
                RaisePropertyChanged(nameof(ManualChangeCorrectionCommand));
            }
        }

        private ICommand removeAllProductsCommand;
        public ICommand RemoveAllProductsCommand
        {
            get => removeAllProductsCommand;
            set
            {
                if (Equals(removeAllProductsCommand, value)) return;
                removeAllProductsCommand = value;
                RaisePropertyChanged(nameof(RemoveAllProductsCommand));
            }
        }

        private ICommand removeAllProductsConfirmationCommand;
        public ICommand RemoveAllProductsConfirmationCommand
        {
            get => removeAllProductsConfirmationCommand;
            set
            {
                if (Equals(removeAllProductsConfirmationCommand, value)) return;
                removeAllProductsConfirmationCommand = value;
                RaisePropertyChanged(nameof(RemoveAllProductsConfirmationCommand));
            }
        }

        private ICommand goToAssortmentCommand;
        public ICommand GoToAssortmentCommand
        {
            get => goToAssortmentCommand;
            set
            {
                if (Equals(goToAssortmentCommand, value)) return;
                goToAssortmentCommand = value;
                RaisePropertyChanged(nameof(GoToAssortmentCommand));
            }
        }

        private int roundedQty;
        /// <summary>
        /// Nearest allowed multiple at or above a rejected manual entry, computed in
        /// ShowMultiplesValidationOverlay just before the multiples overlay is shown.
        /// </summary>
        public int RoundedQty
        {
            get => roundedQty;
            set
            {
                if (roundedQty == value) return;
                roundedQty = value;
                RaisePropertyChanged(nameof(RoundedQty));
            }
        }

        private string multiplesQty;
        /// <summary>
        /// Display strings for the multiples overlay, each built as a number followed by the
        /// selected product's unit key.
        /// </summary>
        public string MultiplesQty
        {
            get => multiplesQty;
            set
            {
                if (string.Equals(multiplesQty, value, StringComparison.Ordinal)) return;
                multiplesQty = value;
                RaisePropertyChanged(nameof(MultiplesQty));
            }
        }

        private string suggestedQty;
        public string SuggestedQty
        {
            get => suggestedQty;
            set
            {
                if (string.Equals(suggestedQty, value, StringComparison.Ordinal)) return;
                suggestedQty = value;
                RaisePropertyChanged(nameof(SuggestedQty));
            }
        }

        private string previousQty;
        public string PreviousQty
        {
            get => previousQty;
            set
            {
                if (string.Equals(previousQty, value, StringComparison.Ordinal)) return;
                previousQty = value;
                RaisePropertyChanged(nameof(PreviousQty));
            }
        }

        private bool changesMade;
        /// <summary>
        /// Set after successful changes and removals, and after any attempt to clear the basket or
        /// submit the order; Back passes it to PopPageModel when the page is left.
        /// </summary>
        public bool ChangesMade
        {
            get => changesMade;
            set
            {
                if (changesMade == value) return;
                changesMade = value;
                RaisePropertyChanged(nameof(ChangesMade));
            }
        }

        private Overlay multiplesValidationOverlay;
        public Overlay MultiplesValidationOverlay
        {
            get => multiplesValidationOverlay;
            set
            {
                if (Equals(multiplesValidationOverlay, value)) return;
                multiplesValidationOverlay = value;
                RaisePropertyChanged(nameof(MultiplesValidationOverlay));
            }
        }

        private Overlay deadlineOverlay;
        public Overlay DeadlineOverlay
        {
            get => deadlineOverlay;
            set
            {
                if (Equals(deadlineOverlay, value)) return;
                deadlineOverlay = value;
                RaisePropertyChanged(nameof(DeadlineOverlay));
            }
        }

        private Overlay removeAllProductsMenuOverlay;
        public Overlay RemoveAllProductsMenuOverlay
        {
            get => removeAllProductsMenuOverlay;
            set
            {
                if (Equals(removeAllProductsMenuOverlay, value)) return;
                removeAllProductsMenuOverlay = value;
                RaisePropertyChanged(nameof(RemoveAllProductsMenuOverlay));
            }
        }

        private Overlay removeAllProductsOverlay;
        public Overlay RemoveAllProductsOverlay
        {
            get => removeAllProductsOverlay;
            set
            {
                if (Equals(removeAllProductsOverlay, value)) return;
                removeAllProductsOverlay = value;
                RaisePropertyChanged(nameof(RemoveAllProductsOverlay));
            }
        }

        private bool isOverlayInProgress;
        /// <summary>
        /// Re-entry guard for ToggleOverlay; a tap that arrives while an earlier toggle is still
        /// awaiting a save is dropped, not queued.
        /// </summary>
        public bool IsOverlayInProgress
        {
            get => isOverlayInProgress;
            set
            {
                if (isOverlayInProgress == value) return;
                isOverlayInProgress = value;
                RaisePropertyChanged(nameof(IsOverlayInProgress));
            }
        }
        #endregion

        /// <summary>
        /// Wires each command to its handler. ManualChangeCommand expects a Tuple of the typed
        /// quantity and the item, and ManualChangeCorrectionCommand an int quantity.
        /// </summary>
        public ShoppingBasketPageModel(IShoppingBasketService shoppingService,
            IAnalyticsService analyticsService)
        {
            _shoppingService = shoppingService;
            _analyticsService = analyticsService;
            ToggleOverlayCommand = new Command<ShoppingBasketViewModel>(async (x) => await ToggleOverlay(x));
            AddQuantityCommand = new Command<ShoppingBasketViewModel>(async (x) => await ChangeQuantity(true, x));
            RemoveQuantityCommand = new Command<ShoppingBasketViewModel>(async (x) => await ChangeQuantity(false, x));
            SaveToBasketCommand = new Command<ShoppingBasketViewModel>(async (x) => await ChangeBasket(x));
            RemoveFromBasketCommand = new Command<ShoppingBasketViewModel>(async (x) => await RemoveFromBasket(x));
            SwitchDateCommand = new Command<ShoppingBasketDateViewModel>(x => SwitchDate(x));
            AddToOrderCommand = new Command(async (x) => await AddToOrder());
            // IsRefreshing is cleared after the reload; RefreshShoppingCart catches its own
            // exceptions, so the flag is also reset when loading fails.
            RefreshCommand = new Command(async (x) => { IsRefreshing = true; await RefreshShoppingCart(true, true); IsRefreshing = false; });
            ShowOrderInfoCommand = new Command(ShowOrderInfo);
            ManualChangeCommand = new Command<Tuple<int, object>>(async (x) => await ManualChangeQuantity(x.Item1, x.Item2));
            DirectSaveCommand = new Command<ShoppingBasketViewModel>(async (x) => await DirectSave(x));
            // PrimaryCommand and GoToAssortmentCommand both leave through Back, so both are
            // ignored while a delayed save is pending.
            PrimaryCommand = new Command((async (x) => { await Back(x); }));
            SecondaryCommand = new Command(OpenMenu);
            RemoveAllProductsConfirmationCommand = new Command(ShowRemoveAllProductsOverlay);
            RemoveAllProductsCommand = new Command( async () => await RemoveAllFromBasket());
            GoToAssortmentCommand = new Command(async (x) => { await Back(x); });
            ManualChangeCorrectionCommand = new Command<int>(val => { ManualChangeCorrectionQty(val); });
            // Hiding the shared overlay neither saves nor reverts SelectedItem; its quantity keeps
            // the value it already holds.
            CloseOverlayCommand = new Command(() =>
            {
                IsOverlayVisible = false;
                if (SelectedItem != null)
                {
                    //This doesn't do much but it'll force the collectionview to update.
                    SelectedItem.QuantityToOrder -= 1;
                    SelectedItem.QuantityToOrder += 1;
                }
            });
        }

        /// <summary>
        /// Target of SecondaryCommand; opens the remove-all menu overlay.
        /// </summary>
        private void OpenMenu(object obj) => ShowRemoveAllProductsMenuOverlay();

        /// <summary>
        /// Ignored while _delayIsTriggered is set, because a quantity change is still waiting to be
        /// sent; otherwise pops the page with ChangesMade as the result.
        /// </summary>
        protected override async Task Back(object data)
        {
            if (_delayIsTriggered)
            {
                return;
            }
            await PopPageModel(ChangesMade, true);
        }

        /// <summary>
        /// Opens or closes an item's quantity overlay. Before a new overlay opens, the item that
        /// was open before is settled: its pending wait is cancelled, an unsaved quantity is sent
        /// at once through ChangeBasket, and its overlay is hidden. Opening resets QuantityToOrder
        /// to OriginalQuantity and so drops edits that were never saved, while closing through this
        /// method only flips the flag.
        /// </summary>
        private async Task ToggleOverlay(ShoppingBasketViewModel obj)
        {
            try
            {
                if (IsOverlayInProgress)
                {
                    return;
                }

                IsOverlayInProgress = true;
                // Only the opening path touches _previousItem; closing an item's own overlay
                // leaves it recorded.
                if (!obj.ShowOverlay)
                {
                    if (_previousItem == null)
                    {
                        _previousItem = obj;
                    }
                    else
                    {
                        // An item that is still saving is neither flushed nor closed here, but it
                        // is still replaced as _previousItem.
                        if (!_previousItem.IsSaving)
                        {
                            //the overlay is disappearing. Cancel any pending change call if there is one
                            _previousItem.Cts.Cancel();
                            _delayIsTriggered = false;
                            //if there is a pending change call, immediately execute changebasket to sync up item before update
                            if (_previousItem.OriginalQuantity != _previousItem.QuantityToOrder)
                            {
                                await ChangeBasket(_previousItem);
                            }
                            // ChangeBasket can route to RemoveFromBasket, which sets _previousItem
                            // to null, so the field is checked again after the await.
                            if (_previousItem != null)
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
                    obj.QuantityToOrder = obj.OriginalQuantity;
                }
            }
            finally
            {
                // Released in finally, so an exception from ChangeBasket does not block every
                // later toggle.
                IsOverlayInProgress = false;
            }
        }

        private async Task ChangeQuantity(bool add, ShoppingBasketViewModel obj)
        {
            //Checks multiple behaviour based on configuration (quantityFactor which comes from HAP, default behaviour is increment by one).
            //If user clicks add and the new value isn't greater than 10.000, add, if user clicks remove and the new value isn't under the minimum quantity value, remove.
            var constraintToChange = obj.QuantityRuleSet?.Factor ?? 1;

            // Example with Factor 5: at 9998, adding would give 10003, so the quantity stays; with
            // minimum 0 and quantity 3, removing would give -2, so it stays. The delayed save is
            // scheduled even then, and ChangeBasket sends nothing if the quantity still equals
            // OriginalQuantity.
            if (add && (obj.QuantityToOrder + constraintToChange <= 10000))
            {
                obj.QuantityToOrder += constraintToChange;
            }
            else if (!add && obj.QuantityToOrder - constraintToChange >= (obj.QuantityRuleSet?.MinimumQuantity ?? 0))
            {
                obj.QuantityToOrder -= constraintToChange;
            }

            await ChangeBasketQuantity(obj);
        }

        /// <summary>
        /// Delays saves per item. Each call swaps a fresh CancellationTokenSource into obj.Cts and
        /// cancels the source it replaced, which cancels the two-second wait begun by the previous
        /// click; a cancelled wait skips the continuation because of OnlyOnRanToCompletion. Clicks
        /// less than two seconds apart therefore lead to a single ChangeBasket call, two seconds
        /// after the last click.
        /// </summary>
        private async Task ChangeBasketQuantity(ShoppingBasketViewModel obj)
        {
        	//wait for a while before executing ChangeBasket - "coalesce rapid menu selections into one changeaction to throttle backend calls"
            //This is a way to separate the product update into just one call rather than making a call each time user clicks on +.
            try
            {
                _delayIsTriggered = true;
                // Interlocked.Exchange takes obj.Cts by ref, so Cts must be a field; reading the
                // old source and storing the new one happen as one atomic step.
                var previousCts = Interlocked.Exchange(ref obj.Cts, new CancellationTokenSource());
                previousCts.Cancel();

                // Awaiting a cancelled wait, or the continuation it skipped, throws, and the empty
                // catch below swallows that, so superseded clicks end without an error.
                await Task.Delay(TimeSpan.FromMilliseconds(2000), obj.Cts.Token)
                    .ContinueWith(async a =>
                {
                    _delayIsTriggered = false; 
                    try
                    {
                        await ChangeBasket(obj);
                    }
                    catch (Exception e)
                    {
                        // A failed delayed save puts the displayed quantity back to the last saved
                        // value and reports the error without rethrowing.
                        obj.QuantityToOrder = obj.OriginalQuantity;
                        _errorReportingService.ReportError(e);
                    }
                }, CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.FromCurrentSynchronizationContext()).ConfigureAwait(false);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Handles a typed quantity. A value of zero or more is saved at once when the rule's
        /// Factor is 1 or divides it evenly: with Factor 6, 12 is saved and 10 is rejected.
        /// Rejected values, negative values and every value for an item with no QuantityRuleSet,
        /// where both nullable Factor comparisons are false, close the item overlay and show the
        /// multiples overlay.
        /// </summary>
        private async Task ManualChangeQuantity(int item1, object item2)
        {
            //Called when user manually changes the quantity.
            var obj = item2 as ShoppingBasketViewModel;
            if (obj != null)
            {
                // Stored first, so ShowMultiplesValidationOverlay and ManualChangeCorrectionQty
                // work on this same item.
                SelectedItem = obj;
            }

            if (obj != null && item1 >= 0 &&
                (obj.QuantityRuleSet?.Factor == 1 || 
                    (item1 % obj.QuantityRuleSet?.Factor == 0 || 
                     obj.QuantityRuleSet?.Factor == 1)))
            {
                obj.QuantityToOrder = item1; 
              
                await ChangeBasket(obj);
            }
            else
            {
                if (obj != null)
                {
                    obj.ShowOverlay = false;
                }
                ShowMultiplesValidationOverlay(item1);
            }
        }

        /// <summary>
        /// Applies the quantity chosen in the multiples overlay to SelectedItem and saves it.
        /// Because the method is async void, its catch block reports every failure, including a
        /// null SelectedItem, and the overlay is hidden in every case.
        /// </summary>
        private async void ManualChangeCorrectionQty(int qty)
        {
            try
            {
                SelectedItem.QuantityToOrder = qty;
                // The down-and-up nudge raises two more change notifications so the list redraws,
                // while qty stays the value sent to ChangeBasket.
                SelectedItem.QuantityToOrder -= 1;
                SelectedItem.QuantityToOrder += 1;
                await ChangeBasket(SelectedItem);
            }
            catch (Exception e)
            {
                _errorReportingService.ReportError(e);
            }
            finally
            {
                IsOverlayVisible = false;
            }
        }

        /// <summary>
        /// Saves the item's current quantity at once, without the two-second wait.
        /// </summary>
        private async Task DirectSave(ShoppingBasketViewModel obj)
        {
            await ChangeBasket(obj);
        }


        /// <summary>
        /// Clears the whole basket on the server. A true reply clears local state; false shows an
        /// alert and keeps the local data. Service exceptions are not caught here, but the finally
        /// block still resets _previousItem and IsSaving and sets ChangesMade, even after a
        /// failure.
        /// </summary>
        private async Task RemoveAllFromBasket()
        {
            try
            {
                IsOverlayVisible = false;
                IsSaving = true;
                IsSavingText = GetTranslationForKey("shoppingbasket.overview.clearingcart.label");

                if (await _shoppingService.RemoveAllFromShoppingBasket())
                {
                    ClearShoppingCart();
                    return;
                }

                await _dialogService.ShowAlertAsync(GetTranslationForKey("shoppingbasket.popup.cannotclearcart.label"),
                    GetTranslationForKey("generic.error.erroroccurredtitle.label"), GetTranslationForKey("generic.alert.ok.button"));
            }
            finally
            {
                _previousItem = null;
                ChangesMade = true;
                IsSaving = false;
            }
        }

        /// <summary>
        /// Empties all basket state on the page. The setters skip notifications when the value is
        /// unchanged, and clearing DeliveryDates in place never goes through its setter, so the
        /// explicit raises make bindings refresh in each case.
        /// </summary>
        private void ClearShoppingCart()
        {
            DeliveryDates.Clear();
            BasketItems = new BasketOrderDeliveryDatesHeader();
            BasketTotals = new BasketOrderHeader();
            SelectedItem = null;
            SelectedDate = null;
            RaisePropertyChanged(nameof(SelectedDate));
            RaisePropertyChanged(nameof(SelectedItem));
            RaisePropertyChanged(nameof(BasketTotals));
            RaisePropertyChanged(nameof(BasketItems));
            RaisePropertyChanged(nameof(HasMultipleDeliveryDates));
        }

        /// <summary>
        /// Deletes one line on the server using obj.Version.Value, which throws when Version has no
        /// value. On a non-null reply the local tree is edited instead of reloaded: the line is
        /// removed, a customer order left empty is dropped, then a delivery date left without
        /// customer orders, the line is also dropped from the error list, totals are copied from
        /// the reply and the tabs are rebuilt. A null reply restores the quantity and shows the
        /// version-conflict alert.
        /// </summary>
        private async Task RemoveFromBasket(ShoppingBasketViewModel obj)
        {
            try
            {
                // Skips items with a save in flight; ChangeBasket calls this before it sets
                // IsSaving, so its own removals pass the check.
                if (obj.IsSaving)
                {
                    return;
                }
                obj.ShowOverlay = false;
                obj.IsSaving = true;
                // Cancels any pending wait, so no delayed save fires for a line that is being
                // removed.
                obj.Cts.Cancel();
                var savedProduct = await _shoppingService.RemoveFromShoppingBasket(obj.Product.SuId, obj.Version.Value);
                
                if (savedProduct != null)
                {
                    // Lines match on both SuId and SuKey, and the first match anywhere in the tree
                    // is the one removed.
                    var correspondingOrderLine = BasketItems.DeliveryDates
                        .SelectMany(x => x.CustomerOrders)
                        .SelectMany(y => y.BasketOrderLines)
                        .FirstOrDefault(z => z.Su.SuId == obj.Product.SuId && z.Su.SuKey == obj.Product.SuKey);

                    BasketOrderDeliveryDate affectedDeliveryDate = null;
                    BasketOrderCustomerOrder affectedCustomerOrder = null;
                    if (correspondingOrderLine != null)
                    {
                        // Every customer order holding that same line object loses it; if several
                        // do, the last one found is the one checked for emptiness below.
                        foreach (var deliveryDate in BasketItems.DeliveryDates)
                        {
                            foreach (var customerOrder in deliveryDate.CustomerOrders)
                            {
                                if (customerOrder.BasketOrderLines.Contains(correspondingOrderLine))
                                {
                                    customerOrder.BasketOrderLines.Remove(correspondingOrderLine);
                                    affectedCustomerOrder = customerOrder;
                                    affectedDeliveryDate = deliveryDate;
                                }
                            }
                        }

                        if (affectedCustomerOrder != null && affectedDeliveryDate != null)
                        {
                            if (affectedCustomerOrder.BasketOrderLines.Count == 0)
                            {
                                affectedDeliveryDate.CustomerOrders.Remove(affectedCustomerOrder);
                                RaisePropertyChanged(nameof(BasketItems));
                            }

                            if (affectedDeliveryDate.CustomerOrders.Count == 0)
                            {
                                BasketItems.DeliveryDates.Remove(affectedDeliveryDate);
                                RaisePropertyChanged(nameof(BasketItems));
                            }
                        }
                    }
                    var affectedErrorOrderLine = BasketItems.ErrorBasketOrderLines
                        .FirstOrDefault(z => z.Su.SuId == obj.Product.SuId && z.Su.SuKey == obj.Product.SuKey);
                    if (affectedErrorOrderLine != null)
                    {
                        BasketItems.ErrorBasketOrderLines.Remove(affectedErrorOrderLine);
                    }
                    BasketTotals.CurrencyKey = savedProduct.CurrencyKey;
                    BasketTotals.SumSU = savedProduct.SumSU;
                    BasketTotals.LineCountWithQuantity = savedProduct.LineCountWithQuantity;
                    BasketTotals.SumPrice = savedProduct.SumPrice;
                    RaisePropertyChanged(nameof(BasketTotals));
                    ChangesMade = true;
                    _previousItem = null;
                    // Rebuilding keeps the current tab if its date still exists, and falls back to
                    // ClearShoppingCart when no dates or error lines remain.
                    AddDeliveryDates(BasketItems);
                    RaisePropertyChanged(nameof(HasMultipleDeliveryDates));
                }
                //This exception deals with version conflict issues for the case when you're trying to change a product
                //that is becoming invalid due to deadline (happens after you open the assortment page and stay there after several minutes).
                else
                {
                    obj.QuantityToOrder = obj.OriginalQuantity;
                    await _dialogService.ShowAlertAsync(GetTranslationForKey("shoppingbasket.alert.couldntremovefrombasket.label"),
                    GetTranslationForKey("shoppingbasket.alert.versionconflict.label"), GetTranslationForKey("generic.alert.ok.button"));
                }
            }
            finally
            {
                // Runs on every path, so the item can be edited again and Back is no longer
                // blocked.
                obj.IsSaving = false;
                _delayIsTriggered = false;
            }
        }

        /// <summary>
        /// Sends the item's quantity when it differs from OriginalQuantity and is at least the
        /// rule's MinimumQuantity, or 0 without a rule. Quantities below the minimum, items without
        /// a Version and unchanged quantities send nothing, and QuantityToOrder keeps its value.
        /// Every call first hides the overlay and cancels the pending wait, so a delayed save does
        /// not repeat a direct one.
        /// </summary>
        private async Task ChangeBasket(ShoppingBasketViewModel obj)
        {
            try
            {
                if (obj.IsSaving)
                {
                    return;
                }
                obj.ShowOverlay = false;
                obj.Cts.Cancel();
                if (obj.QuantityToOrder >= (obj.QuantityRuleSet?.MinimumQuantity ?? 0))
                {
                    // Example: with minimum 0, a quantity of 0 reaches here and the line is
                    // removed; with minimum 2, a quantity of 1 already stops at the check above.
                    if (obj.QuantityToOrder <= 0 && obj.Version.HasValue)
                    {
                        await RemoveFromBasket(obj);
                        return;
                    }

                    if (obj.Version.HasValue && obj.QuantityToOrder != obj.OriginalQuantity)
                    {
                        // Set only here, after the removal branch, so RemoveFromBasket's own
                        // IsSaving check does not reject the call made above.
                        obj.IsSaving = true;
                        var savedProduct = await _shoppingService.UpdateShoppingBasket(obj.Product.SuId, obj.QuantityToOrder, obj.Version.Value);
                        if (savedProduct != null)
                        {
                            // Patches the matching local line, found by the SuId and SuKey in the
                            // reply, without reloading; unlike removal, the tabs are not rebuilt.
                            var correspondingOrderLine = BasketItems.DeliveryDates
                                              .SelectMany(x => x.CustomerOrders)
                                              .SelectMany(y => y.BasketOrderLines)
                                              .FirstOrDefault(z => z.Su.SuId == savedProduct.SuId && z.Su.SuKey == savedProduct.SuKey);

                            if (correspondingOrderLine != null)
                            {
                                correspondingOrderLine.Version = savedProduct.Version;
                                correspondingOrderLine.QuantityOrdered = savedProduct.QtyOrd;
                            }

                            var affectedErrorOrderLine = BasketItems.ErrorBasketOrderLines
                                              .FirstOrDefault(z => z.Su.SuId == savedProduct.SuId && z.Su.SuKey == savedProduct.SuKey);

                            if (affectedErrorOrderLine != null)
                            {
                                affectedErrorOrderLine.Version = savedProduct.Version;
                                affectedErrorOrderLine.QuantityOrdered = savedProduct.QtyOrd;
                            }

                            obj.Version = savedProduct.Version;
                            // QtyOrd is nullable, and a missing value becomes 0; the cast to int
                            // drops any fraction, so both quantities equal the saved value
                            // afterwards.
                            obj.OriginalQuantity = savedProduct.QtyOrd.HasValue ? (int)savedProduct.QtyOrd.Value : 0;
                            obj.QuantityToOrder = savedProduct.QtyOrd.HasValue ? (int)savedProduct.QtyOrd.Value : 0;
                            BasketTotals.CurrencyKey = savedProduct.CurrencyKey;
                            BasketTotals.SumSU = savedProduct.SumSU;
                            BasketTotals.LineCountWithQuantity = savedProduct.LineCountWithQuantity;
                            BasketTotals.SumPrice = savedProduct.SumPrice;
                            RaisePropertyChanged(nameof(BasketTotals));
                            ChangesMade = true;

                        }
                        //This exception deals with version conflict issues for the case when you're trying to change a product
                        //that is becoming invalid due to deadline (happens after you open the assortment page and stay there after several minutes).
                        else
                        {
                            // Reverts to the last saved quantity before the alert, so the item
                            // shows what the server holds.
                            obj.QuantityToOrder = obj.OriginalQuantity;
                            await _dialogService.ShowAlertAsync(GetTranslationForKey("shoppingbasket.alert.couldntaddtobasket.label"),
                                 GetTranslationForKey("shoppingbasket.alert.versionconflict.label"), GetTranslationForKey("generic.alert.ok.button"));
                        }
                    }
                }
            }
            finally
            {
                obj.IsSaving = false;
                _delayIsTriggered = false;
            }
        }

        /// <summary>
        /// Submits the basket as a request with one entry per customer order across all delivery
        /// dates; error lines are not part of it. If the returned header still counts lines with a
        /// quantity, the items are reloaded and the totals just received are kept; otherwise the
        /// page pops with changes. Failures are reported, and ChangesMade is set whether or not the
        /// call succeeded.
        /// </summary>
        private async Task AddToOrder()
        {
            if (IsSaving)
            {
                return;
            }

            try
            {
                IsSaving = true;
                var request = new BasketOrderLinesToCustomerOrderWrapper();

                foreach (var deliveryDate in BasketItems.DeliveryDates)
                {
                    foreach (var customerOrder in deliveryDate.CustomerOrders)
                    {
                        var custOrd = new BasketOrderLinesToCustomerOrder
                        {
                            CustOrdId = customerOrder.CustomerOrderId,
                            BasketOrdLines = new List<BasketOrderLineToCustomerOrderLine>()
                        };

                        foreach (var orderLine in customerOrder.BasketOrderLines)
                        {
                            // Both branches send the same shipping-unit fields and differ only in
                            // whether CustOrdLine carries the customer order line's id, quantity
                            // and version or is null.
                            if (orderLine.CustomerOrderLine != null)
                            {
                                custOrd.BasketOrdLines.Add(new BasketOrderLineToCustomerOrderLine
                                {
                                    QtyOrd = orderLine.QuantityOrdered,
                                    Version = orderLine.Version,

                                    CustOrdLine = new BasketOrderBasicCustomerOrderLine
                                    {
                                        CustOrdLineId = orderLine.CustomerOrderLine?.CustomerOrderLineId,
                                        QtyOrd = orderLine.CustomerOrderLine?.QuantityOrdered,
                                        Version = orderLine.CustomerOrderLine?.Version
                                    },
                                    Su = new BasketOrderBasicShippingUnit
                                    {
                                        DisplaySuKey = orderLine.Su.DisplaySuKey,
                                        SuKey = orderLine.Su.SuKey,
                                        LongDescr = orderLine.Su.LongDescr,
                                        SuId = orderLine.Su.SuId
                                    }
                                });
                            }
                            else
                            {
                                custOrd.BasketOrdLines.Add(new BasketOrderLineToCustomerOrderLine
                                {
                                    QtyOrd = orderLine.QuantityOrdered,
                                    Version = orderLine.Version,
                                    CustOrdLine = null,
                                    Su = new BasketOrderBasicShippingUnit
                                    {
                                        DisplaySuKey = orderLine.Su.DisplaySuKey,
                                        SuKey = orderLine.Su.SuKey,
                                        LongDescr = orderLine.Su.LongDescr,
                                        SuId = orderLine.Su.SuId
                                    }
                                });
                            }
                        }
                        // An entry is added even for a customer order that has no lines.
                        request.CustOrds.Add(custOrd);
                    }
                }

                var response = await _shoppingService.AddToOrder(request);
                BasketTotals = response.BasketOrderHeader;
                IsSaving = false;

                if (BasketTotals.LineCountWithQuantity > 0)
                {
                    await RefreshShoppingCart(true, false);
                    return;
                }
                await PopPageModel(true, true); //coming from shopping basket, changes have been made and the flow is back to the assortment page
            }
            catch (Exception e)
            {
                _errorReportingService.ReportError(e);
            }
            finally
            {
                IsLoading = false;
                IsSaving = false;
                ChangesMade = true;
            }
        }

        /// <summary>
        /// Reloads the basket for the window from deliveryDate to ORDER_WINDOW_DAYS later, then
        /// rebuilds the tabs and starts the countdown. With no delivery date nothing loads and no
        /// error appears. With includeItems false, the rebuild uses the current BasketItems; with
        /// includeTotals false, the current totals are kept. Errors are reported and replaced by an
        /// on-page message.
        /// </summary>
        private async Task RefreshShoppingCart(bool includeItems = true, bool includeTotals = true)
        {
            try
            {
                IsErrorVisible = false;
                if (deliveryDate != null)
                {
                    IsLoading = true;
                    if (includeItems)
                    {
                        var shoppingBasket =
                            await _shoppingService.GetShoppingBasket((DateTime)deliveryDate, ((DateTime)deliveryDate).AddDays(ORDER_WINDOW_DAYS));
                        BasketItems = shoppingBasket;
                        OrderTimerRanOut = false;

                        if (shoppingBasket.DeliveryDates.Count > 0)
                        {
                            // The countdown targets the earliest OrderDate among all customer
                            // orders; with no delivery dates, CountdownDate keeps its previous
                            // value while OrderTimerRanOut is still reset.
                            CountdownDate = shoppingBasket.DeliveryDates.SelectMany(x => x.CustomerOrders).Min(x => x.OrderDate);
                        }
                    }

                    if (includeTotals)
                    {
                        BasketTotals = await _shoppingService.GetShoppingBasketAggregate();
                    }

                    AddDeliveryDates(BasketItems);
                    // StartTimer does nothing if a timer is already running or the deadline has
                    // already passed.
                    StartTimer();
                    RaisePropertyChanged(nameof(HasMultipleDeliveryDates));
                }
            }
            catch (Exception e)
            {
                _errorReportingService.ReportError(e);
                ShowErrorMessage(GetTranslationForKey("general.error.cannotloadshoppingbasket.label"),GetTranslationForKey("general.error.tryagain.label"));
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Rebuilds DeliveryDates from the basket tree: one tab per delivery date in ascending
        /// order, each holding one grouping per customer order keyed by CustomerOrderGroupKey and
        /// one item view model per line. Dates without a value are skipped. If error lines exist, a
        /// single error tab is put first and selected; with neither dates nor error lines the page
        /// is cleared.
        /// </summary>
        private void AddDeliveryDates(BasketOrderDeliveryDatesHeader basketItems)
        {
            DeliveryDates = new ObservableRangeCollection<ShoppingBasketDateViewModel>();
            // Keeps the current tab when a date equal to SelectedDate's still exists; otherwise
            // the first date in order is selected. Example: with tabs for the 5th and 7th and the
            // 7th selected, once the 7th empties only the 5th remains and becomes selected.
            var switchToFirstSelected = (SelectedDate != null && basketItems.DeliveryDates.Any(x => x.DeliveryDate == SelectedDate.DeliveryDate)) ? false : true;

            foreach (var x in basketItems.DeliveryDates.OrderBy(x => x.DeliveryDate))
            {
                if (x.DeliveryDate.HasValue)
                {
                    var deliveryDateVm = new ShoppingBasketDateViewModel
                    {
                        DeliveryDate = (DateTime)x.DeliveryDate
                    };
                    foreach (var customerOrder in x.CustomerOrders)
                    {
                        var view = new List<ShoppingBasketViewModel>();
                        foreach (var product in customerOrder.BasketOrderLines)
                        {
                            // QuantityOrdered.Value throws InvalidOperationException for a line
                            // with no quantity, and the cast to int drops any fraction; the saved
                            // and displayed quantities start out equal.
                            var vm = new ShoppingBasketViewModel
                            {
                                ShowOverlay = false,
                                IsSaving = false,
                                QuantityToOrder = (int)product.QuantityOrdered.Value,
                                Product = product.Su,
                                Version = product.Version.GetValueOrDefault(),
                                OriginalQuantity = (int)product.QuantityOrdered.Value,
                                Id = product.CustomerOrderLine?.CustomerOrderLineId,
                                QuantityRuleSet = product.QuantityRuleSet
                            };

                            view.Add(vm);
                        }
                        deliveryDateVm.CustomerOrders.Add(new ShoppingBasketGrouping(customerOrder.CustomerOrderGroupKey, view));
                    }
                    if (switchToFirstSelected)
                    {
                        // SwitchDate runs before this tab is added, so it clears IsSelected only
                        // on tabs added earlier.
                        SwitchDate(deliveryDateVm);
                        switchToFirstSelected = false;
                    }

                    else if (deliveryDateVm.DeliveryDate == SelectedDate.DeliveryDate)
                    {
                        SwitchDate(deliveryDateVm);
                    }

                    DeliveryDates.Add(deliveryDateVm);
                }
            }
            if (basketItems.ErrorBasketOrderLines.Any())
            {
                // Error lines get no Id and no QuantityRuleSet, so they step by 1 and
                // ManualChangeQuantity rejects every typed value for them.
                var deliveryDateErrorVm = new ShoppingBasketDateViewModel
                {
                    IsErrorGrouping = true
                };
                var view = new List<ShoppingBasketViewModel>();
                foreach (var product in basketItems.ErrorBasketOrderLines)
                {
                    var vm = new ShoppingBasketViewModel
                    {
                        ShowOverlay = false,
                        IsSaving = false,
                        QuantityToOrder = (int)product.QuantityOrdered.Value,
                        Product = product.Su,
                        Version = product.Version.GetValueOrDefault(),
                        OriginalQuantity = (int)product.QuantityOrdered.Value,
                    };

                    view.Add(vm);
                }
                deliveryDateErrorVm.CustomerOrders.Add(new ShoppingBasketGrouping("ERROR", view));
                DeliveryDates.Insert(0, deliveryDateErrorVm);
                // Selecting the error tab overrides the date selection made above.
                SwitchDate(deliveryDateErrorVm);
            }
            else if (basketItems.DeliveryDates.Count() == 0)
            {
                // Reached only when there are no error lines either.
                ClearShoppingCart();
            }
        }

        /// <summary>
        /// Clears IsSelected on every tab now in DeliveryDates, then marks x and stores it as
        /// SelectedDate.
        /// </summary>
        private void SwitchDate(ShoppingBasketDateViewModel x)
        {
            foreach (var date in DeliveryDates)
            {
                date.IsSelected = false;
            }
            x.IsSelected = true;
            SelectedDate = x;
        }

        /// <summary>
        /// Starts a one-second Device timer that raises TimerState on each tick, so the image stage
        /// updates. Device.StartTimer repeats while the callback returns true, so the timer stops
        /// once the deadline passes, which also sets OrderTimerRanOut and hides the overlay, or
        /// once ViewIsDisappearing clears _timerIsRunning.
        /// </summary>
        private void StartTimer()
        {
            if (!_timerIsRunning)
            {
                if(CountdownDate != null)
                {
                    if(CountdownDate > DateTime.Now)
                    {
                        _timerIsRunning = true;
                        Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                        {
                            // A null CountdownDate makes this comparison false, so a cleared date
                            // keeps the timer ticking until the page disappears.
                            if (CountdownDate < DateTime.Now) 
                            {
                                _timerIsRunning = false; 
                                OrderTimerRanOut = true;
                                IsOverlayVisible = false;
                            }
                            RaisePropertyChanged(nameof(TimerState));
                            return _timerIsRunning;
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Styles the shared overlay header and icon, then shows the deadline overlay.
        /// </summary>
        private void ShowOrderInfo()
        {
            OverlayHeaderBackgroundColor = ResourceFinder.Get<Color>("wiseblue");
            OverlayIconBackgroundColor = ResourceFinder.Get<Color>("wiseblue");
            HasLightOverlayHeader = true;
            OverlayAnimatedIcon = "exclamationmark.json";
            HasAnimatedIcon = true;
            ShowDeadlineOverlay();
        }


        /// <summary>
        /// Restarts the countdown when the page returns and subscribes to reconnects;
        /// ViewIsDisappearing undoes both, so the handler is attached once per visible period.
        /// </summary>
        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            base.ViewIsAppearing(sender, e);
            StartTimer();
            ConnectionRestored += ShoppingBasketPageModel_ConnectionRestored;
        }

        protected override void ViewIsDisappearing(object sender, EventArgs e)
        {
            base.ViewIsDisappearing(sender, e);
            _timerIsRunning = false;
            ConnectionRestored -= ShoppingBasketPageModel_ConnectionRestored;
        }

        /// <summary>
        /// Full reload after connectivity returns; RefreshShoppingCart catches its own errors, so
        /// this async void handler does not throw.
        /// </summary>
        protected async void ShoppingBasketPageModel_ConnectionRestored(object sender, EventArgs e)
        {
            await RefreshShoppingCart();
        }

        /// <summary>
        /// Computes the smallest multiple of Factor at or above the rejected entry. With Factor 6
        /// and entry 10: 10/6 is about 1.67, the ceiling is 2, and 2 × 6 gives 12. An entry of 0
        /// yields 0, which is replaced by the Factor itself, 6. Without a rule the division yields
        /// null, and the result is 1.
        /// </summary>
        private void ShowMultiplesValidationOverlay(int item1)
        {
            OverlayTitle = GetTranslationForKey("productcatalog.title.multiplesvalidation.label");
            
            // Without a SelectedItem, only the title and styling change, and the quantity strings
            // keep their earlier values.
            if (SelectedItem != null)
            {
                //Multiple validation calculation
                int roundedQty;
                decimal? itemQtyMultiple;
                decimal smallestMultiple;
                decimal? multiples;
                multiples = (decimal)item1 / SelectedItem.QuantityRuleSet?.Factor;
                smallestMultiple = Math.Ceiling(multiples ?? 1);
                itemQtyMultiple = smallestMultiple * SelectedItem?.QuantityRuleSet?.Factor;
                roundedQty = (int)(itemQtyMultiple ?? 1);
                RoundedQty = roundedQty != 0 ? roundedQty : (SelectedItem.QuantityRuleSet?.Factor ?? 0);
                MultiplesQty = $"{SelectedItem.QuantityRuleSet?.Factor} {SelectedItem.Product.SuUomKey}";
                SuggestedQty = $"{RoundedQty} {SelectedItem.Product.SuUomKey}";
                // PreviousQty shows the last saved quantity, not the rejected entry.
                PreviousQty = $"{SelectedItem.OriginalQuantity} {SelectedItem.Product.SuUomKey}";
            }

            HasLightOverlayHeader = true;
            OverlayHeaderBackgroundColor = ResourceFinder.Get<Color>("medium_blue");
            ShowOverlay(MultiplesValidationOverlay);
        }

        private void ShowDeadlineOverlay()
        {
            OverlayTitle = GetTranslationForKey("shoppingbasket.popup.orderbefore.label");
            ShowOverlay(DeadlineOverlay);
        }

        private void ShowRemoveAllProductsMenuOverlay()
        {
            OverlayTitle = GetTranslationForKey("shoppingbasket.page.title.label");
            ShowOverlay(RemoveAllProductsMenuOverlay);
        }

        private void ShowRemoveAllProductsOverlay()
        {
            OverlayHeaderBackgroundColor = ResourceFinder.Get<Color>("tomato_red");
            OverlayIconBackgroundColor = ResourceFinder.Get<Color>("tomato_red");
            HasLightOverlayHeader = true;
            OverlayAnimatedIcon = "exclamationmark.json";
            HasAnimatedIcon = true;
            OverlayTitle = GetTranslationForKey("shoppingbasket.popup.removeallproducts.label");
            ShowOverlay(RemoveAllProductsOverlay);
        }

        /// <summary>
        /// Creates the four page overlays from their templates, taking each overlay's content from
        /// CurrentPage's resources by key, so CurrentPage must be set first; the Show methods above
        /// display these instances.
        /// </summary>
        protected override void SetupOverlays()
        {
            base.SetupOverlays();
            MultiplesValidationOverlay = new Overlay
            {
                Template = new ControlTemplate(typeof(ProductOverlayTemplate)),
                Content = ResourceFinder.GetLocalResource<View>(CurrentPage, "MultiplesValidation")
            };
            DeadlineOverlay = new Overlay
            {
                Template = new ControlTemplate(typeof(IconOverlayTemplate)),
                Content = ResourceFinder.GetLocalResource<View>(CurrentPage, "Deadline")
            };
            RemoveAllProductsMenuOverlay = new Overlay
            {
                Template = new ControlTemplate(typeof(DefaultMenuOverlayTemplate)),
                Content = ResourceFinder.GetLocalResource<View>(CurrentPage, "RemoveAllProductsMenu")
            };

            RemoveAllProductsOverlay = new Overlay
            {
                Template = new ControlTemplate(typeof(IconOverlayTemplate)),
                Content = ResourceFinder.GetLocalResource<View>(CurrentPage, "RemoveAllProducts")
            };
        }
    }
}
