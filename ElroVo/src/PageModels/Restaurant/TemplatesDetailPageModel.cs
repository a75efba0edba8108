/*
 * Shows the lines of one order template and keeps each line's quantity in step with the shopping
 * basket. Init or a refresh calls PopulateTemplate, which fetches the template detail, wraps each
 * line in a view model, reorders lines so each follows its predecessor, and loads the basket
 * totals and items. Filter then copies the matching lines into TemplateLines for display. Quantity
 * edits change QuantityToOrder and reach ChangeBasket either at once or after a two-second
 * debounce on the line's own Cts. ChangeBasket adds, updates or removes the basket line, and the
 * Handle methods write the returned version and quantity back into the line and BasketTotals.
 * _previousItem, each line's IsSaving flag and IsOverlayInProgress coordinate overlapping taps.
 */
using Talteto.Models.Restaurant.OrderTemplates;
using Talteto.Shared.Services.Restaurant.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using ElroVo.ViewModels;
using MvvmHelpers.Commands;
using Talteto.Shared.Helpers;
using Talteto.Models.Restaurant.ShoppingBasket;
using Talteto.Shared.Controls;
using Talteto.Shared.Controls.Overlays;

namespace ElroVo.PageModels.Restaurant
{
    public class TemplatesDetailPageModel : BasePageModel
    {
        /// <summary>
        /// Lines currently visible, a subset of _allTemplateLines chosen by the search text. Filter
        /// replaces the whole collection rather than editing it.
        /// </summary>
        private ObservableCollection<OrderTemplateLineViewModel> _templateLines = new ObservableCollection<OrderTemplateLineViewModel>();
        public ObservableCollection<OrderTemplateLineViewModel> TemplateLines
        {
            get
            {
                return _templateLines;
            }
            set
            {
                // The setter raises IsEmpty and ShowFilter as well, because both are derived from
                // the count of this collection and a view reads them only after a notification.
                if (object.Equals(_templateLines, value))
                {
                    return;
                }

                _templateLines = value;
                RaisePropertyChanged("IsEmpty");
                RaisePropertyChanged("ShowFilter");
                RaisePropertyChanged("TemplateLines");
            }
        }

        /// <summary>
        /// The line whose overlay was last opened through ToggleOverlay. It is cleared when a
        /// basket removal succeeds.
        /// </summary>
        OrderTemplateLineViewModel _previousItem;
        private OrderTemplateLineViewModel _selectedItem;
        private OrderTemplate _template;

        /// <summary>
        /// Debounce token for the search box. Each new keystroke swaps in a fresh source and
        /// cancels the previous delay.
        /// </summary>
        private CancellationTokenSource throttleCts = new CancellationTokenSource();

        public OrderTemplateLineViewModel SelectedItem
        {
            get
            {
                return _selectedItem;
            }

            set
            {
                if (object.Equals(_selectedItem, value))
                {
                    return;
                }

                _selectedItem = value;
                RaisePropertyChanged("SelectedItem");
            }
        }

        public OrderTemplate Template
        {
            get
            {
                return _template;
            }

            set
            {
                if (object.Equals(_template, value))
                {
                    return;
                }

                _template = value;
                RaisePropertyChanged("Template");
            }
        }

        public bool IsEmpty
        {
            get
            {
                // True both when the template has no lines and when the search text matches none
                // of them.
                return TemplateLines.Count == 0;
            }
        }

        public bool ShowFilter
        {
            // Because TemplateLines is always built from _allTemplateLines, this is false only
            // when the template has no lines at all. For example, with 5 lines and a search that
            // matches none, IsEmpty is true and the full count is 5, so the filter stays visible
            // and the user can clear the search.
            get { return (IsEmpty && _allTemplateLines.Count > 0) || TemplateLines.Count > 0; }
        }

        /// <summary>
        /// Full, reordered set of template lines. Filter reads it, and only PopulateTemplate
        /// replaces it.
        /// </summary>
        private ObservableCollection<OrderTemplateLineViewModel> _allTemplateLines = new ObservableCollection<OrderTemplateLineViewModel>();

        private readonly IOrderTemplateService _templateService;
        private readonly IShoppingBasketService _shoppingService;

        /// <summary>
        /// Local copy of the basket lines. PopulateShoppingBasket loads it, and the Handle methods
        /// add, edit or remove entries so it matches each server response without a reload.
        /// </summary>
        private List<BasketOrderLineVerbose> _basketItems = new List<BasketOrderLineVerbose>();

        private Talteto.Shared.Helpers.Overlay _multiplesValidationOverlay;

        private Talteto.Shared.Helpers.Overlay _defaultQuantityOverlay;

        public Talteto.Shared.Helpers.Overlay MultiplesValidationOverlay
        {
            get
            {
                return _multiplesValidationOverlay;
            }
            set
            {
                if (object.Equals(_multiplesValidationOverlay, value))
                {
                    return;
                }
                _multiplesValidationOverlay = value;
                RaisePropertyChanged("MultiplesValidationOverlay");
            }
        }

        public Talteto.Shared.Helpers.Overlay DefaultQuantityOverlay
        {
            get
            {
                return _defaultQuantityOverlay;
            }
            set
            {
                if (object.Equals(_defaultQuantityOverlay, value))
                {
                    return;
                }
                _defaultQuantityOverlay = value;
                RaisePropertyChanged("DefaultQuantityOverlay");
            }
        }

        /// <summary>
        /// The Handle methods change fields of this object in place, so the BasketTotals setter's
        /// equality check never fires for them. Each of those methods raises BasketTotals and
        /// ShouldShowCart itself.
        /// </summary>
        private BasketOrderHeader _basketTotals = new BasketOrderHeader();

        /// <summary>
        /// The cart button is hidden while products load and whenever the basket's shipping-unit
        /// sum is null or zero. For example, SumSU 3 with no load running shows it, and SumSU 0
        /// hides it.
        /// </summary>
        public bool ShouldShowCart => !IsLoadingProducts && BasketTotals?.SumSU != null && BasketTotals.SumSU > 0;

        public bool IsRefreshing
        {
            get
            {
                return _isRefreshing;
            }

            set
            {
                if (_isRefreshing == value)
                {
                    return;
                }
                _isRefreshing = value;
                RaisePropertyChanged("IsRefreshing");
            }
        }

        /// <summary>
        /// Quantity rounded up to the line's multiple. ShowMultiplesValidationOverlay sets it for
        /// the correction overlay.
        /// </summary>
        public int RoundedQty
        {
            get
            {
                return _roundedQty;
            }

            set
            {
                if (_roundedQty == value)
                {
                    return;
                }
                _roundedQty = value;
                RaisePropertyChanged("RoundedQty");
            }
        }

        /// <summary>
        /// The next three strings are "quantity unit" display texts for the multiples overlay: the
        /// factor, the suggested rounded quantity and the quantity before the rejected entry.
        /// </summary>
        public string MultiplesQty
        {
            get
            {
                return _multiplesQty;
            }

            set
            {
                if (string.Equals(_multiplesQty, value, StringComparison.Ordinal))
                {
                    return;
                }
                _multiplesQty = value;
                RaisePropertyChanged("MultiplesQty");
            }
        }

        public string SuggestedQty
        {
            get
            {
                return _suggestedQty;
            }

            set
            {
                if (string.Equals(_suggestedQty, value, StringComparison.Ordinal))
                {
                    return;
                }
                _suggestedQty = value;
                RaisePropertyChanged("SuggestedQty");
            }
        }

        public string PreviousQty
        {
            get
            {
                return _previousQty;
            }

            set
            {
                if (string.Equals(_previousQty, value, StringComparison.Ordinal))
                {
                    return;
                }
                _previousQty = value;
                RaisePropertyChanged("PreviousQty");
            }
        }

        public BasketOrderHeader BasketTotals
        {
            get
            {
                return _basketTotals;
            }
            private set
            {
                if (object.Equals(_basketTotals, value))
                {
                    return;
                }

                _basketTotals = value;
                // ShouldShowCart reads BasketTotals, so it has to be raised whenever the header
                // object is replaced.
                RaisePropertyChanged("ShouldShowCart");
                RaisePropertyChanged("BasketTotals");
            }
        }

        /// <summary>
        /// Re-entrancy guard for ToggleOverlay. A tap that arrives while a toggle is still awaiting
        /// a save is ignored.
        /// </summary>
        public bool IsOverlayInProgress
        {
            get
            {
                return _isOverlayInProgress;
            }
            set
            {
                if (_isOverlayInProgress == value)
                {
                    return;
                }
                _isOverlayInProgress = value;
                RaisePropertyChanged("IsOverlayInProgress");
            }
        }

        public System.Windows.Input.ICommand ToggleOverlayCommand
        {
            get
            {
                return _toggleOverlayCommand;
            }
            set
            {
                if (object.Equals(_toggleOverlayCommand, value))
                {
                    return;
                }
                _toggleOverlayCommand = value;
                RaisePropertyChanged("ToggleOverlayCommand");
            }
        }

        public System.Windows.Input.ICommand AddQuantityCommand
        {
            get
            {
                return _addQuantityCommand;
            }

            set
            {
                if (object.Equals(_addQuantityCommand, value))
                {
                    return;
                }
                _addQuantityCommand = value;
                RaisePropertyChanged("AddQuantityCommand");
            }
        }

        public System.Windows.Input.ICommand RemoveQuantityCommand
        {
            get
            {
                return _removeQuantityCommand;
            }

            set
            {
                if (object.Equals(_removeQuantityCommand, value))
                {
                    return;
                }
                _removeQuantityCommand = value;
                RaisePropertyChanged("RemoveQuantityCommand");
            }
        }

        public System.Windows.Input.ICommand ManualChangeCommand
        {
            get
            {
                return _manualChangeCommand;
            }

            set
            {
                if (object.Equals(_manualChangeCommand, value))
                {
                    return;
                }
                _manualChangeCommand = value;
                RaisePropertyChanged("ManualChangeCommand");
            }
        }

        public System.Windows.Input.ICommand RemoveFromBasketCommand
        {
            get
            {
                return _removeFromBasketCommand;
            }

            set
            {
                if (object.Equals(_removeFromBasketCommand, value))
                {
                    return;
                }
                _removeFromBasketCommand = value;
                RaisePropertyChanged("RemoveFromBasketCommand");
            }
        }

        public System.Windows.Input.ICommand DirectSaveCommand
        {
            get
            {
                return _directSaveCommand;
            }

            set
            {
                if (object.Equals(_directSaveCommand, value))
                {
                    return;
                }
                _directSaveCommand = value;
                RaisePropertyChanged("DirectSaveCommand");
            }
        }

        public System.Windows.Input.ICommand ManualChangeFocusedCommand
        {
            get
            {
                return _manualChangeFocusedCommand;
            }

            set
            {
                if (object.Equals(_manualChangeFocusedCommand, value))
                {
                    return;
                }
                _manualChangeFocusedCommand = value;
                RaisePropertyChanged("ManualChangeFocusedCommand");
            }
        }

        public System.Windows.Input.ICommand ManualChangeCorrectionCommand
        {
            get
            {
                return _manualChangeCorrectionCommand;
            }

            set
            {
                if (object.Equals(_manualChangeCorrectionCommand, value))
                {
                    return;
                }
                _manualChangeCorrectionCommand = value;
                RaisePropertyChanged("ManualChangeCorrectionCommand");
            }
        }

        public System.Windows.Input.ICommand OpenCartCommand
        {
            get
            {
                return _openCartCommand;
            }

            set
            {
                if (object.Equals(_openCartCommand, value))
                {
                    return;
                }
                _openCartCommand = value;
                RaisePropertyChanged("OpenCartCommand");
            }
        }

        public ICommand ShowDefaultQuantityOverlayCommand
        {
            get
            {
                return _showDefaultQuantityOverlayCommand;
            }

            set
            {
                if (object.Equals(_showDefaultQuantityOverlayCommand, value))
                {
                    return;
                }
                _showDefaultQuantityOverlayCommand = value;
                RaisePropertyChanged("ShowDefaultQuantityOverlayCommand");
            }
        }

        public ICommand AddDefaultQuantityOverlayCommand
        {
            get
            {
                return _addDefaultQuantityOverlayCommand;
            }

            set
            {
                if (object.Equals(_addDefaultQuantityOverlayCommand, value))
                {
                    return;
                }
                _addDefaultQuantityOverlayCommand = value;
                RaisePropertyChanged("AddDefaultQuantityOverlayCommand");
            }
        }

        public System.Windows.Input.ICommand UpdateQuantityCommand
        {
            get
            {
                return _updateQuantityCommand;
            }

            set
            {
                if (object.Equals(_updateQuantityCommand, value))
                {
                    return;
                }
                _updateQuantityCommand = value;
                RaisePropertyChanged("UpdateQuantityCommand");
            }
        }

        public System.Windows.Input.ICommand ItemSelectedCommand
        {
            get
            {
                return _itemSelectedCommand;
            }

            set
            {
                if (object.Equals(_itemSelectedCommand, value))
                {
                    return;
                }
                _itemSelectedCommand = value;
                RaisePropertyChanged("ItemSelectedCommand");
            }
        }

        public ICommand RefreshCommand
        {
            get
            {
                return _refreshCommand;
            }

            set
            {
                if (object.Equals(_refreshCommand, value))
                {
                    return;
                }
                _refreshCommand = value;
                RaisePropertyChanged("RefreshCommand");
            }
        }

        private bool _isRefreshing;
        private int _roundedQty;
        private string _multiplesQty;
        private string _suggestedQty;
        private string _previousQty;
        private bool _isOverlayInProgress;
        private ICommand _toggleOverlayCommand;
        private ICommand _addQuantityCommand;
        private ICommand _removeQuantityCommand;
        private ICommand _manualChangeCommand;
        private ICommand _removeFromBasketCommand;
        private ICommand _directSaveCommand;
        private ICommand _manualChangeFocusedCommand;
        private ICommand _manualChangeCorrectionCommand;
        private ICommand _openCartCommand;
        private ICommand _showDefaultQuantityOverlayCommand;
        private ICommand _addDefaultQuantityOverlayCommand;
        private ICommand _updateQuantityCommand;
        private ICommand _itemSelectedCommand;
        private ICommand _refreshCommand;
        private bool _isLoadingProducts;

        public bool IsLoadingProducts
        {
            get
            {
                return _isLoadingProducts;
            }

            set
            {
                if (_isLoadingProducts == value)
                {
                    return;
                }
                _isLoadingProducts = value;
                // ShouldShowCart also depends on the loading flag, so the cart button reappears
                // once loading ends.
                RaisePropertyChanged("ShouldShowCart");
                RaisePropertyChanged("IsLoadingProducts");
            }
        }

        /// <summary>
        /// The constructor keeps both services and binds each command to the private method that
        /// does the work. The commands carry the tapped line view model as their parameter, except
        /// where noted below.
        /// </summary>
        public TemplatesDetailPageModel(IOrderTemplateService templateService, IShoppingBasketService shoppingBasketService)
        {
            _templateService = templateService;
            _shoppingService = shoppingBasketService;

            ToggleOverlayCommand = new Xamarin.Forms.Command<OrderTemplateLineViewModel>(
                async x =>
                {
                    await ToggleOverlay(x);
                });

            AddQuantityCommand = new Xamarin.Forms.Command<OrderTemplateLineViewModel>(
                async x =>
                {
                    await ChangeQuantity(true, x);
                });

            RemoveQuantityCommand = new Xamarin.Forms.Command<OrderTemplateLineViewModel>(
                async x =>
                {
                    await ChangeQuantity(false, x);
                });

            // The parameter pairs the quantity the user typed (Item1) with the line it belongs to
            // (Item2).
            ManualChangeCommand = new Xamarin.Forms.Command<Tuple<int, object>>(
                async x =>
                {
                    await ManualChangeQuantity(x.Item1, x.Item2);
                });

            RemoveFromBasketCommand = new Xamarin.Forms.Command<OrderTemplateLineViewModel>(
                async x =>
                {
                    await RemoveFromBasket(x);
                });

            DirectSaveCommand = new Xamarin.Forms.Command<OrderTemplateLineViewModel>(
                async x =>
                {
                    await DirectSave(x);
                });

            // Runs when a quantity entry gains focus. It stops that line's pending debounced save
            // so a save does not fire while the user is still typing.
            ManualChangeFocusedCommand = new Xamarin.Forms.Command<object>(
                 (x) =>
                 {
                     CancelSaving(x);
                 });

            // The parameter is the quantity chosen in the multiples correction overlay.
            ManualChangeCorrectionCommand = new Xamarin.Forms.Command<int>(
                 (x) =>
                 {
                     ManualChangeCorrectionQty(x);
                 });

            OpenCartCommand = new AsyncCommand(OpenShoppingCart);

            ShowDefaultQuantityOverlayCommand = new Xamarin.Forms.Command(() =>
            {
                ShowQuantityOverlay();
            });

            AddDefaultQuantityOverlayCommand = new Xamarin.Forms.Command(() =>
            {
                AddDefaultQuantity();
            });

            // Saves immediately in the same way as DirectSaveCommand, with no debounce.
            UpdateQuantityCommand = new Xamarin.Forms.Command<OrderTemplateLineViewModel>(
            async x =>
            {
                await DirectSave(x);
            });

            ItemSelectedCommand = new Xamarin.Forms.Command<OrderTemplateLineViewModel>(
                async x =>
                {
                    await ItemSelected(x);
                });

            // Reloads using the current Template. PopulateTemplate also clears IsRefreshing in its
            // finally block, so the flag resets even when the reload fails.
            RefreshCommand = new Xamarin.Forms.Command(async x =>
            {
                IsRefreshing = true;
                await PopulateTemplate(Template);
                IsRefreshing = false;
            });

            // Closing the overlay leaves SelectedItem's quantity where it was. For example, 6
            // becomes 5 and then 6 again, so the net effect is only what the property's setter
            // does on each of the two assignments.
            CloseOverlayCommand = new Xamarin.Forms.Command(() =>
            {
                IsOverlayVisible = false;

                if (SelectedItem != null)
                {
                    SelectedItem.QuantityToOrder -= 1;
                    SelectedItem.QuantityToOrder += 1;
                }
            });
        }

        /// <summary>
        /// Opens the line detail page for the tapped line. When that page returns true, ReverseInit
        /// reloads the template.
        /// </summary>
        private async Task ItemSelected(OrderTemplateLineViewModel x)
        {
            await PushPageModel<TemplatesLineDetailPageModel>(x);
        }

        /// <summary>
        /// This method is async void because a command calls it, so it catches and reports every
        /// exception itself. It closes the overlay, asks the template service to add the template's
        /// default quantities to the cart, then reloads so the lines and totals show the new
        /// basket. The loading flag covers the whole operation and is cleared in finally.
        /// </summary>
        private async void AddDefaultQuantity()
        {
            try
            {
                IsOverlayVisible = false;

                IsLoadingProducts = true;

                if (Template != null)
                {
                    // A template id of 0 skips the service call, and the page is left unchanged.
                    if (Template.CustOrdTemplHeader?.CustOrdTemplId != 0)
                    {
                        await _templateService.AddTemplateToShoppingCart(Template.CustOrdTemplHeader.CustOrdTemplId);
                        await PopulateTemplate(Template);
                    }
                }
            }
            catch (Exception e)
            {
                _errorReportingService.ReportError(e);
            }
            finally
            {
                IsLoadingProducts = false;
            }
        }

        /// <summary>
        /// Loading starts only when the navigation data is an OrderTemplate. Any other data leaves
        /// the page empty.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);

            OrderTemplate templ = initData as OrderTemplate;
            if (templ != null)
            {
                await PopulateTemplate(templ);
            }
        }

        /// <summary>
        /// Only a returned value of true triggers a reload. False, null and values of other types
        /// are ignored.
        /// </summary>
        public override async void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);

            if (returnedData != null)
            {
                if (returnedData is bool)
                {
                    var addItem = (bool)returnedData;
                    if (addItem)
                    {
                        await PopulateTemplate(Template);
                    }
                }
            }
        }

        /// <summary>
        /// Fetches a fresh copy of the template by the id of the one passed in, then replaces
        /// Template. Each line's QuantityToOrder and OriginalQuantity start from its current basket
        /// quantity, cast to int, so OriginalQuantity is the saved basket value that ChangeBasket
        /// compares against and reverts to. Errors are reported and swallowed, and both loading
        /// flags are cleared in finally.
        /// </summary>
        private async Task PopulateTemplate(OrderTemplate templ)
        {
            try
            {
                IsLoadingProducts = true;

                Template = await _templateService.GetTemplateDetail(templ.CustOrdTemplHeader.CustOrdTemplId);

                if (Template != null)
                {
                    var lines = new List<OrderTemplateLineViewModel>();

                    foreach (OrderTemplateLine tl in Template.CustOrdTemplLines)
                    {
                        lines.Add(new OrderTemplateLineViewModel()
                        {
                            OrderTemplateLine = tl,
                            QuantityToOrder = (int)tl.BasketOrdQty,
                            OriginalQuantity = (int)tl.BasketOrdQty
                        });
                    }

                    // Reordering works on a copy. Moves only shift items, so list.Count stays
                    // equal to lines.Count, which bounds the loop.
                    List<OrderTemplateLineViewModel> list = new List<OrderTemplateLineViewModel>(lines);
                    for (int i = 0; i < lines.Count; i++)
                    {
                        var product = list[i];
                        // A line with a predecessor id must sit directly after that predecessor. A
                        // predecessor that is not in the list gives IndexOf(null) == -1, and the
                        // line stays where it is.
                        if (product.OrderTemplateLine.PredCustOrdTemplLineId.HasValue)
                        {
                            //now this needs to be in the correct place, can be shuffled
                            var predPos = list.IndexOf(list.FirstOrDefault(p => p.OrderTemplateLine.CustOrdTemplLineId == product.OrderTemplateLine.PredCustOrdTemplLineId.Value));
                            var thisPos = list.IndexOf(list.FirstOrDefault(p => p.OrderTemplateLine.CustOrdTemplLineId == product.OrderTemplateLine.CustOrdTemplLineId));

                            // When the predecessor is already right before this line, nothing
                            // moves.
                            if (predPos > -1 && (predPos != (thisPos - 1)))
                            {
                                // Predecessor is later in the list: it is moved in front of this
                                // line, and i is reset so the loop re-checks the moved
                                // predecessor. Example: [A, B, C] with B's predecessor C gives
                                // predPos 2 and thisPos 1. The list becomes [A, C, B] and i = 0,
                                // so the next pass checks C.
                                if (predPos > thisPos)
                                {
                                    var p = list[predPos];
                                    list.Remove(p);
                                    list.Insert(thisPos, p);
                                    i = thisPos - 1;
                                }
                                else if (predPos < thisPos)
                                {
                                    var p = list[thisPos];
                                    list.Remove(p);
                                    list.Insert(predPos + 1, p);
                                    i = predPos + 1;
                                }
                            }
                        }
                    }



                    // Assigning the field raises nothing. The later Filter call publishes the new
                    // lines through TemplateLines.
                    _allTemplateLines = new ObservableCollection<OrderTemplateLineViewModel>(list);

                    // Both flags are true, so the basket totals and the plain basket lines are
                    // reloaded together with the template.
                    await PopulateShoppingBasket(true, true);

                    Filter();
                }
            }
            catch (Exception e)
            {
                _errorReportingService.ReportError(e);
            }
            finally
            {
                IsLoadingProducts = false;
                IsRefreshing = false;
            }
        }

        /// <summary>
        /// Each flag selects one service call, and with the defaults the method does nothing. A
        /// failing call is reported, and the previous totals or items stay in place.
        /// </summary>
        private async Task PopulateShoppingBasket(bool forceTotals = false, bool forceItems = false)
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
            catch (Exception e)
            {
                _errorReportingService.ReportError(e);
            }
        }

        /// <summary>
        /// Opening a different line's overlay first settles the previously open line. Its pending
        /// debounce is cancelled, it is saved if its quantity differs from the basket quantity, and
        /// its overlay is closed. A line that is already saving is not touched; only the tracking
        /// moves to the new line. The finally block releases the guard even if a save throws.
        /// </summary>
        private async Task ToggleOverlay(OrderTemplateLineViewModel obj)
        {
            try
            {
                if (IsOverlayInProgress) return;

                IsOverlayInProgress = true;

                if (obj.OrderTemplateLine != null)
                {
                    if (!obj.ShowOverlay)
                    {
                        if (_previousItem == null)
                        {
                            _previousItem = obj;
                        }
                        else
                        {
                            if (_previousItem != obj)
                            {
                                if (!_previousItem.IsSaving)
                                {
                                    // Cancel any current activity & save if changed

                                    _previousItem.Cts.Cancel();

                                    if (_previousItem.OrderTemplateLine.BasketOrdQty != _previousItem.QuantityToOrder)
                                    {
                                        await ChangeBasket(_previousItem);
                                    }

                                    // ChangeBasket can end in HandleRemoveFromBasket, which sets
                                    // _previousItem to null, so it is checked again here.
                                    if (_previousItem != null)
                                    {
                                        _previousItem.ShowOverlay = false;
                                    }
                                }

                                _previousItem = obj;
                            }
                        }
                    }

                    obj.ShowOverlay = !obj.ShowOverlay;

                    // On the opening path _previousItem is already obj, so this test compares
                    // obj's own quantities. A line not yet in the basket with an unsaved change
                    // goes back to its basket quantity and schedules a debounced save. Every other
                    // line shows OriginalQuantity.
                    if (obj.ShowOverlay)
                    {
                        if (!obj.OrderTemplateLine.BasketVersion.HasValue && _previousItem.OrderTemplateLine.BasketOrdQty != _previousItem.QuantityToOrder)
                        {
                            obj.QuantityToOrder = (int)obj.OrderTemplateLine.BasketOrdQty;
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
        /// The step size is the rule set's Factor, or 1 when Factor is null. Adding stops at
        /// MaximumQty, or Int32.MaxValue when there is none. For example, with Factor 6, quantity
        /// 12 and maximum 20, one tap gives 18 and the next tap is refused. A debounced save is
        /// scheduled even when the quantity did not change, which restarts the two-second wait.
        /// </summary>
        private async Task ChangeQuantity(bool add, OrderTemplateLineViewModel obj)
        {
            var q = (obj.OrderTemplateLine != null ? obj.OrderTemplateLine.QtyRuleSet.Factor ?? 1 : 1);

            if (add)
            {
                if (obj.QuantityToOrder + q <= (obj.OrderTemplateLine.QtyRuleSet.MaximumQty ?? Int32.MaxValue))
                {
                    obj.QuantityToOrder = obj.QuantityToOrder + q;
                }
            }
            else
            {
                // A line already in the basket may only go down as far as MinimumBasketQuantity. A
                // line not in the basket may go down while its quantity is above zero.
                if ((obj.QuantityToOrder - q >= obj.MinimumBasketQuantity && obj.OrderTemplateLine.BasketVersion.HasValue) || (obj.QuantityToOrder > 0 && !obj.OrderTemplateLine.BasketVersion.HasValue))
                {
                    obj.QuantityToOrder = obj.QuantityToOrder - q;
                }
            }

            await ChangeBasketQuantity(obj);
        }

        /// <summary>
        /// Saves immediately. ChangeBasket cancels the line's Cts, which also drops any debounced
        /// save still waiting.
        /// </summary>
        private async Task DirectSave(OrderTemplateLineViewModel obj)
        {
            await ChangeBasket(obj);
        }

        /// <summary>
        /// Cancelling the token ends the pending Task.Delay in ChangeBasketQuantity, and its
        /// continuation then never runs.
        /// </summary>
        private void CancelSaving(object obj)
        {
            var item = obj as OrderTemplateLineViewModel;

            item.Cts.Cancel();
        }

        /// <summary>
        /// Typed quantities are accepted when they are non-negative and a multiple of Factor; a
        /// Factor of null or 1 accepts any non-negative value. For example, with Factor 6, 18 is
        /// saved at once, while 20 closes the line's overlay and opens the multiples overlay.
        /// SelectedItem is set first so that the overlay and the correction command know which line
        /// they work on.
        /// </summary>
        private async Task ManualChangeQuantity(int item1, object item2)
        {
            OrderTemplateLineViewModel item = item2 as OrderTemplateLineViewModel;

            if (item != null)
            {
                SelectedItem = item;
            }

            if (item1 >= 0 && ((item.OrderTemplateLine.QtyRuleSet.Factor ?? 1) == 1 || item1 % item.OrderTemplateLine.QtyRuleSet.Factor == 0 || item.OrderTemplateLine.QtyRuleSet.Factor == 1))
            {
                item.QuantityToOrder = item1;
                await ChangeBasket(item);
            }
            else
            {
                item.ShowOverlay = false;
                ShowMultiplesValidationOverlay(item1);
            }
        }

        /// <summary>
        /// This method is async void, so it reports its own errors. The correction overlay is
        /// hidden in finally whether or not the save succeeds.
        /// </summary>
        private async void ManualChangeCorrectionQty(int qty)
        {
            try
            {
                // The bump to qty-1 and back ends on qty. For example, 24 becomes 23 and then 24
                // again, so the setter runs three times before the save.
                SelectedItem.QuantityToOrder = qty;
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
        /// Debounces saves for one line. Interlocked.Exchange installs a new token source and
        /// cancels the old one, which kills any earlier delay. Only a delay that runs its full 2000
        /// ms continues, on the captured UI context, to ChangeBasket. For example, taps at 0 s and
        /// 1 s produce one save at about 3 s. A cancelled delay makes the awaited continuation
        /// cancelled, and the empty catch absorbs that.
        /// </summary>
        private async Task ChangeBasketQuantity(OrderTemplateLineViewModel obj)
        {
            try
            {
                Interlocked.Exchange(ref obj.Cts, new CancellationTokenSource()).Cancel();

                await Task.Delay(TimeSpan.FromMilliseconds(2000), obj.Cts.Token)
                .ContinueWith(async (task) =>
                {
                    try
                    {
                        await ChangeBasket(obj);
                    }
                    catch (Exception e)
                    {
                        _errorReportingService.ReportError(e);
                        obj.QuantityToOrder = obj.OriginalQuantity;
                    }
                }, CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.FromCurrentSynchronizationContext()).ConfigureAwait(false);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Saves one line to the basket. Only one save per line runs at a time, guarded by
        /// IsSaving. Service exceptions are not caught here, so the caller decides what to do with
        /// them.
        /// </summary>
        private async Task ChangeBasket(OrderTemplateLineViewModel obj)
        {
            if (obj.IsSaving)
            {
                return;
            }

            try
            {
                if (obj.IsSaving)
                {
                    // Handle case when User Quantity changed after Saving started but before it finished.

                    return;
                }

                // Cancel any currently active requests to the service
                obj.ShowOverlay = false;
                obj.IsSaving = true;

                // Cancels any debounced save still pending for this line, so it cannot run a
                // second save after this one.
                obj.Cts.Cancel();

                // A quantity below MinimumBasketQuantity is not sent at all, and the line goes
                // back to OriginalQuantity.
                if (obj.QuantityToOrder >= obj.MinimumBasketQuantity)
                {
                    // Reached only when the minimum is 0 or less, for example minimum 0 and
                    // quantity 0. IsSaving is reset before the call because RemoveFromBasket
                    // returns immediately while it is true.
                    if (obj.QuantityToOrder <= 0 && obj.OrderTemplateLine.BasketVersion.HasValue)
                    {
                        obj.IsSaving = false;
                        await RemoveFromBasket(obj);
                        return;
                    }

                    // A line without a BasketVersion is not in the basket yet, so it is added. A
                    // null response is treated as a failure: the quantity reverts and the user
                    // sees the version conflict alert.
                    if (!obj.OrderTemplateLine.BasketVersion.HasValue)
                    {
                        var savedProduct = await _shoppingService.AddToShoppingBasket(obj.OrderTemplateLine.Su.SuId, obj.QuantityToOrder);

                        if (savedProduct != null)
                        {
                            HandleAddToBasket(savedProduct, obj);

                            FormsToolkit.MessagingService.Current.SendMessage("ProductAddedToBasket");
                        }
                        else
                        {
                            obj.QuantityToOrder = obj.OriginalQuantity;
                            await _dialogService.ShowAlertAsync(GetTranslationForKey("shoppingbasket.alert.couldntaddtobasket.label"), GetTranslationForKey("shoppingbasket.alert.versionconflict.label"), GetTranslationForKey("generic.alert.ok.button"));
                        }
                    }
                    else
                    {
                        // Lines already in the basket are updated only when the quantity differs
                        // from the saved one. The update sends the stored BasketVersion, and a
                        // null response reverts the quantity and shows the alert.
                        if (obj.QuantityToOrder != obj.OriginalQuantity)
                        {
                            var savedProduct = await _shoppingService.UpdateShoppingBasket(obj.OrderTemplateLine.Su.SuId, obj.QuantityToOrder, obj.OrderTemplateLine.BasketVersion.Value);

                            if (savedProduct != null)
                            {
                                HandleUpdateBasket(savedProduct, obj);

                                FormsToolkit.MessagingService.Current.SendMessage("ProductAddedToBasket");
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
        /// Removes the matching local basket entry by SuId and SuKey. The line is reset to quantity
        /// 0 with no BasketVersion, so its next change goes through the add path. The totals are
        /// copied from the response, and _previousItem is cleared so ToggleOverlay does not settle
        /// a removed line.
        /// </summary>
        private void HandleRemoveFromBasket(BasketOrderHeaderWithLine savedProduct, OrderTemplateLineViewModel obj)
        {
            var targetProduct = _basketItems.FirstOrDefault(z => z.Su.SuId == obj.OrderTemplateLine.Su.SuId && z.Su.SuKey == obj.OrderTemplateLine.Su.SuKey);

            if (targetProduct != null)
            {
                _basketItems.Remove(targetProduct);
            }

            if (obj != null)
            {
                obj.QuantityToOrder = 0;
                obj.OriginalQuantity = 0;
                obj.OrderTemplateLine.BasketOrdQty = 0;
                obj.OrderTemplateLine.BasketVersion = null;
            }

            BasketTotals.CurrencyKey = savedProduct.CurrencyKey;
            BasketTotals.SumSU = savedProduct.SumSU;
            BasketTotals.LineCountWithQuantity = savedProduct.LineCountWithQuantity;
            BasketTotals.SumPrice = savedProduct.SumPrice;

            _previousItem = null;

            // need to force refresh here or else it takes a while for it to render.
            RaisePropertyChanged("BasketTotals");
            RaisePropertyChanged("ShouldShowCart");
        }

        /// <summary>
        /// Copies the server's new version and quantity into the local basket entry and the line.
        /// The next update must send this version. QtyOrd.Value here requires the response to carry
        /// a quantity.
        /// </summary>
        private void HandleUpdateBasket(BasketOrderHeaderWithLine savedProduct, OrderTemplateLineViewModel obj)
        {
            var targetProduct = _basketItems.FirstOrDefault(z => z.Su.SuId == savedProduct.SuId && z.Su.SuKey == savedProduct.SuKey);

            if (targetProduct != null)
            {
                targetProduct.Version = savedProduct.Version;
                targetProduct.QuantityOrdered = savedProduct.QtyOrd;
            }

            if (obj != null)
            {
                obj.OrderTemplateLine.BasketVersion = savedProduct.Version;
                obj.OriginalQuantity = (int)savedProduct.QtyOrd.Value;
                obj.OrderTemplateLine.BasketOrdQty = (int)savedProduct.QtyOrd.Value;
                obj.QuantityToOrder = (int)savedProduct.QtyOrd.Value;
            }

            BasketTotals.CurrencyKey = savedProduct.CurrencyKey;
            BasketTotals.SumSU = savedProduct.SumSU;
            BasketTotals.LineCountWithQuantity = savedProduct.LineCountWithQuantity;
            BasketTotals.SumPrice = savedProduct.SumPrice;

            // need to force refresh here or else it takes a while for it to render.
            RaisePropertyChanged("BasketTotals");
            RaisePropertyChanged("ShouldShowCart");

            // Raised as well so that the visible list re-reads the updated line values.
            RaisePropertyChanged("TemplateLines");
        }

        /// <summary>
        /// Records the new basket line locally from the response, then copies its version and
        /// quantity into the line, with a null quantity becoming 0.
        /// </summary>
        private void HandleAddToBasket(BasketOrderHeaderWithLine savedProduct, OrderTemplateLineViewModel obj)
        {
            _basketItems.Add(new BasketOrderLineVerbose() { QuantityOrdered = savedProduct.QtyOrd, Version = savedProduct.Version, Su = new BasketOrderShippingUnit() { DisplaySuKey = savedProduct.DisplaySuKey, SuKey = savedProduct.SuKey, SuId = savedProduct.SuId } });

            if (obj != null)
            {
                obj.OrderTemplateLine.BasketVersion = savedProduct.Version;
                obj.OriginalQuantity = (int)savedProduct.QtyOrd.GetValueOrDefault();
                obj.QuantityToOrder = (int)savedProduct.QtyOrd.GetValueOrDefault();
                obj.OrderTemplateLine.BasketOrdQty = (int)savedProduct.QtyOrd.GetValueOrDefault();
            }

            BasketTotals.CurrencyKey = savedProduct.CurrencyKey;
            BasketTotals.SumSU = savedProduct.SumSU;
            BasketTotals.LineCountWithQuantity = savedProduct.LineCountWithQuantity;
            BasketTotals.SumPrice = savedProduct.SumPrice;

            // need to force refresh here or else it takes a while for it to render.
            RaisePropertyChanged("BasketTotals");
            RaisePropertyChanged("ShouldShowCart");
        }

        /// <summary>
        /// Removing needs the line's BasketVersion, which is read with .Value. A call made while
        /// the line is saving is ignored. A null response restores the previous quantity and shows
        /// the removal alert.
        /// </summary>
        private async Task RemoveFromBasket(OrderTemplateLineViewModel obj)
        {
            if (obj.IsSaving)
            {
                // Handle case when User Quantity changed after Saving started but before it finished.

                return;
            }

            try
            {
                // Cancel any currently active requests to the service
                obj.ShowOverlay = false;
                obj.IsSaving = true;
                obj.Cts.Cancel();

                var savedProduct = await _shoppingService.RemoveFromShoppingBasket(obj.OrderTemplateLine.Su.SuId, obj.OrderTemplateLine.BasketVersion.Value);

                if (savedProduct != null)
                {
                    HandleRemoveFromBasket(savedProduct, obj);

                    FormsToolkit.MessagingService.Current.SendMessage("ProductAddedToBasket");
                }
                else
                {
                    obj.QuantityToOrder = obj.OriginalQuantity;
                    await _dialogService.ShowAlertAsync(GetTranslationForKey("shoppingbasket.alert.couldntremovefrombasket.label"), GetTranslationForKey("shoppingbasket.alert.versionconflict.label"), GetTranslationForKey("generic.alert.ok.button"));
                }
            }
            finally
            {
                obj.IsSaving = false;
            }
        }

        private async Task OpenShoppingCart()
        {
            await PushPageModel<ShoppingBasketPageModel>(null, true);
        }

        /// <summary>
        /// Suggests the next multiple at or above the typed value: ceiling(item1 / Factor) *
        /// Factor. For example, 20 with Factor 6 gives 4 * 6 = 24. A result of 0, such as -5 with
        /// Factor 6, falls back to the Factor itself, 6. PreviousQty shows the line's quantity
        /// before the rejected entry.
        /// </summary>
        private void ShowMultiplesValidationOverlay(int item1)
        {
            OverlayTitle = GetTranslationForKey("productcatalog.title.multiplesvalidation.label");
            if (SelectedItem != null)
            {
                int newQty = (int)Math.Ceiling((decimal)item1 / (SelectedItem.OrderTemplateLine.QtyRuleSet.Factor ?? 1m)) *
                          (int)(SelectedItem.OrderTemplateLine.QtyRuleSet.Factor ?? 1);
                RoundedQty = newQty != 0 ? newQty : SelectedItem.OrderTemplateLine.QtyRuleSet.Factor.GetValueOrDefault();

                MultiplesQty = $"{SelectedItem.OrderTemplateLine.QtyRuleSet.Factor} {SelectedItem.OrderTemplateLine.SuUOMKey}";
                SuggestedQty = $"{RoundedQty} {SelectedItem.OrderTemplateLine.SuUOMKey}";

                PreviousQty = $"{SelectedItem.QuantityToOrder} {SelectedItem.OrderTemplateLine.SuUOMKey}";
            }

            HasLightOverlayHeader = true;
            OverlayHeaderBackgroundColor = Talteto.Shared.Helpers.ResourceFinder.Get<Color>("medium_blue");

            ShowOverlay(MultiplesValidationOverlay);
        }

        /// <summary>
        /// Sets the header and icon styling of the shared overlay, then shows the default quantity
        /// overlay.
        /// </summary>
        private void ShowQuantityOverlay()
        {
            OverlayTitle = GetTranslationForKey("templatedetail.title.adddefaultquantities.label");

            HasLightOverlayHeader = true;
            OverlayHeaderBackgroundColor = Talteto.Shared.Helpers.ResourceFinder.Get<Color>("medium_blue");

            OverlayIconBackgroundColor = Talteto.Shared.Helpers.ResourceFinder.Get<Color>("medium_blue");
            HasLightOverlayHeader = true;
            OverlayIcon = "\uE906";
            ShowOverlay(DefaultQuantityOverlay);
        }

        /// <summary>
        /// Builds the two overlays after the base overlays exist. Each overlay pairs a control
        /// template with a view looked up by key in the current page's resources.
        /// </summary>
        protected override void SetupOverlays()
        {
            base.SetupOverlays();

            MultiplesValidationOverlay =
                new Talteto.Shared.Helpers.Overlay()
                {
                    Template = new ControlTemplate(typeof(ProductOverlayTemplate)),
                    Content = ResourceFinder.GetLocalResource<View>(CurrentPage, "MultiplesValidation")
                };

            DefaultQuantityOverlay =
               new Talteto.Shared.Helpers.Overlay()
               {
                   Template = new ControlTemplate(typeof(IconOverlayTemplate)),
                   Content = ResourceFinder.GetLocalResource<View>(CurrentPage, "DefaultQuantity")
               };
        }

        string _searchString = string.Empty;

        public string SearchText
        {
            get
            {
                return _searchString;
            }
            // A null value is stored as an empty string. Clearing the search shows every line at
            // once, while other text is filtered only after the throttle delay. The throttle task
            // is started without being awaited.
            set
            {
                if (_searchString == value)
                    return;

                _searchString = value ?? string.Empty;

                if (string.IsNullOrEmpty(_searchString))
                {
                    Filter();
                }
                else
                {
                    FilterThrottleAsync();
                }

                RaisePropertyChanged("SearchText");
            }
        }

        /// <summary>
        /// Debounces filtering while the user types. Each keystroke cancels the previous 1500 ms
        /// delay, so typing "ab" quickly filters once, 1.5 s after the "b". IsBusy stays true until
        /// a Filter run clears it.
        /// </summary>
        private async Task FilterThrottleAsync()
        {
            IsBusy = true;

            Interlocked.Exchange(ref throttleCts, new CancellationTokenSource()).Cancel();

            await Task.Delay(TimeSpan.FromMilliseconds(1500), throttleCts.Token)
                .ContinueWith(task =>
                {
                    Filter();
                }, CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.FromCurrentSynchronizationContext()).ConfigureAwait(false);
        }

        /// <summary>
        /// Keeps lines whose long description or SuKey contains the search text, compared in lower
        /// case. An empty search matches every line. Assigning TemplateLines raises IsEmpty and
        /// ShowFilter, and the busy flag is always cleared.
        /// </summary>
        private void Filter()
        {
            try
            {
                var result = _allTemplateLines.Where(x => x.OrderTemplateLine.Su.LongDescr.ToLowerInvariant().Contains(_searchString.ToLowerInvariant()) || x.OrderTemplateLine.Su.SuKey.ToLowerInvariant().Contains(_searchString.ToLowerInvariant()));

                TemplateLines = new ObservableCollection<OrderTemplateLineViewModel>(result);
                RaisePropertyChanged("ShowFilter");
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
