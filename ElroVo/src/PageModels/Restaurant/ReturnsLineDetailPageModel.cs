/*
 * Lets the user view and change the quantity and unit of one promo return line, and shows that
 * line's change history. Init takes a PromoReturnLine, copies its unit and ordered quantity into
 * editable state, derives the quantity bounds from the forecast, and then loads the change log.
 * The step commands and the unit switch read and write the shared _minQty and _maxQty, which only
 * SetQuantityBounds recomputes. A unit switch recomputes those bounds before it converts the
 * quantity. Saving sends the line id, version, quantity and unit to the returns service and either
 * closes the page with true or shows an alert.
 */
using Talteto.Models.Enums;
using Talteto.Models.Restaurant.Returns;
using Talteto.Models.Shared.BusinessChangelogs;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Services.Restaurant.Interfaces;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ElroVo.PageModels.Restaurant
{
    public class ReturnsLineDetailPageModel : BasePageModel
    {
        private readonly IBusinessChangeLogService _changeLogService;
        private readonly IReturnsService _returnsService;

        /// <summary>
        /// Upper quantity bound for the selected unit. A value of 0 means no bound, and 10000 is
        /// then used as the cap. It is left unchanged when the product has no MaxQtyOrd.
        /// </summary>
        private int _maxQty;
        /// <summary>
        /// Lower quantity bound for the selected unit. It defaults to 0 and is left unchanged when
        /// the product has no MinQtyOrd.
        /// </summary>
        private int _minQty;

        private ObservableCollection<BusinessChangelogItem> _changeLog = new ObservableCollection<BusinessChangelogItem>();
        private bool _isLoadingChangeLog;
        private int _quantityToChange;
        private string _selectedUom;
        private Command _uomChangedCommand;
        private Command _manualChangeQuantityCommand;
        private Command _increaseQuantityCommand;
        private Command _decreaseQuantityCommand;
        private bool _showQuantityChanger;
        private bool _hasSwitchPermission;
        private PromoReturnLine _promoReturnLine;
        private bool _canEditQuantity;

        public ObservableCollection<BusinessChangelogItem> ChangeLog
        {
            get => _changeLog;
            set
            {
                if (Equals(_changeLog, value))
                    return;

                _changeLog = value;
                RaisePropertyChanged(nameof(ShowChangeLog));
                RaisePropertyChanged(nameof(ChangeLog));
            }
        }

        /// <summary>
        /// Derived from two values, so both the ChangeLog and IsLoadingChangeLog setters raise it.
        /// The list stays hidden while loading and whenever it is empty.
        /// </summary>
        public bool ShowChangeLog => ChangeLog.Count > 0 && !IsLoadingChangeLog;

        public bool IsLoadingChangeLog
        {
            set
            {
                if (_isLoadingChangeLog == value)
                    return;

                _isLoadingChangeLog = value;
                RaisePropertyChanged(nameof(ShowChangeLog));
                RaisePropertyChanged(nameof(IsLoadingChangeLog));
            }
            get => _isLoadingChangeLog;
        }

        public int QuantityToChange
        {
            get => _quantityToChange;
            set
            {
                if (_quantityToChange == value)
                    return;

                _quantityToChange = value;

                // Increasable and Decreasable are computed from this value, so bound-aware buttons
                // refresh on every change, manual entry included.
                RaisePropertyChanged(nameof(Increasable));
                RaisePropertyChanged(nameof(Decreasable));
                RaisePropertyChanged(nameof(QuantityToChange));
            }
        }

        public string SelectedUom
        {
            get => _selectedUom;
            set
            {
                if (_selectedUom == value)
                    return;

                _selectedUom = value;
                RaisePropertyChanged(nameof(SelectedUom));
            }
        }

        public Command UomChangedCommand
        {
            get => _uomChangedCommand;
            set
            {
                if (Equals(_uomChangedCommand, value))
                    return;

                _uomChangedCommand = value;
                RaisePropertyChanged(nameof(UomChangedCommand));
            }
        }

        public Command ManualChangeQuantityCommand
        {
            get => _manualChangeQuantityCommand;
            set
            {
                if (Equals(_manualChangeQuantityCommand, value))
                    return;

                _manualChangeQuantityCommand = value;
                RaisePropertyChanged(nameof(ManualChangeQuantityCommand));
            }
        }

        public Command IncreaseQuantityCommand
        {
            get => _increaseQuantityCommand;
            set
            {
                if (Equals(_increaseQuantityCommand, value))
                    return;

                _increaseQuantityCommand = value;
                RaisePropertyChanged(nameof(IncreaseQuantityCommand));
            }
        }

        public Command DecreaseQuantityCommand
        {
            get => _decreaseQuantityCommand;
            set
            {
                if (Equals(_decreaseQuantityCommand, value))
                    return;

                _decreaseQuantityCommand = value;
                RaisePropertyChanged(nameof(DecreaseQuantityCommand));
            }
        }

        /// <summary>
        /// Get-only and assigned once in the constructor, so it needs no change notification.
        /// </summary>
        public Command SaveQuantityCommand { get; }

        public bool ShowQuantityChanger
        {
            get => _showQuantityChanger;
            set
            {
                if (_showQuantityChanger == value)
                    return;

                _showQuantityChanger = value;
                RaisePropertyChanged(nameof(ShowQuantityChanger));
            }
        }

        public bool HasSwitchPermission
        {
            get => _hasSwitchPermission;
            set
            {
                if (_hasSwitchPermission == value)
                    return;

                _hasSwitchPermission = value;
                RaisePropertyChanged(nameof(HasSwitchPermission));
            }
        }

        public PromoReturnLine PromoReturnLine
        {
            get => _promoReturnLine;
            private set
            {
                if (Equals(_promoReturnLine, value))
                    return;

                _promoReturnLine = value;
                RaisePropertyChanged(nameof(PromoReturnLine));
            }
        }

        /// <summary>
        /// The comparison is strict, so stepping stops one below the cap. With _maxQty 12, quantity
        /// 11 gives 12 &lt; 12, which is false, so 11 is the highest value reached by stepping.
        /// With no max, the highest is 9999.
        /// </summary>
        public bool Increasable => QuantityToChange + 1 < (_maxQty > 0 ? _maxQty : 10000);

        /// <summary>
        /// The comparison includes the bound. With _minQty 3, quantity 4 may drop to 3, but at 3
        /// the check 2 &gt;= 3 fails.
        /// </summary>
        public bool Decreasable => QuantityToChange - 1 >= _minQty;

        public bool CanEditQuantity
        {
            get => _canEditQuantity;
            set
            {
                if (_canEditQuantity == value)
                    return;

                _canEditQuantity = value;
                RaisePropertyChanged(nameof(CanEditQuantity));
            }
        }

        public ReturnsLineDetailPageModel(IBusinessChangeLogService changeLogService, IReturnsService returnsService)
        {
            _changeLogService = changeLogService;
            _returnsService = returnsService;
            UomChangedCommand = new Command<string>(UomChanged);
            IncreaseQuantityCommand = new Command(async (x) => await ChangeQuantity(QuantityChangeType.Increase));
            DecreaseQuantityCommand = new Command(async (x) => await ChangeQuantity(QuantityChangeType.Decrease));
            SaveQuantityCommand = new Command(async (x) => await SaveQuantity());
            // The binding passes a Tuple whose Item1 is the typed quantity. The second item is
            // ignored.
            ManualChangeQuantityCommand = new Command<Tuple<int, object>>((x) => ManualChangeQuantity(x.Item1));
            // The permission is read once, at construction, and is not refreshed afterwards.
            HasSwitchPermission = _permissionService.HasPermission("PROMORETQUEST.USEDIFFERENTUOM");
        }

        /// <summary>
        /// Does nothing beyond the base when initData is not a PromoReturnLine, and every other
        /// member depends on PromoReturnLine being set here.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);

            if (initData is PromoReturnLine promoReturnLine)
            {
                PromoReturnLine = promoReturnLine;
                SelectedUom = promoReturnLine.QtyUOMKey;
                // The cast to int drops any fraction of the ordered quantity.
                QuantityToChange = (int)promoReturnLine.QtyOrd.Value;
                // The ! applies to the nullable FixSw before ??, so true gives false, false gives
                // true, and null gives true.
                CanEditQuantity = !PromoReturnLine.FixSw ?? true;

                // Bounds must be set before the user can step the quantity. This needs
                // PromoReturnLine to be assigned first, because it reads PromoReturnProduct.
                SetQuantityBounds(SelectedUom);
                await LoadChangeLog();
            }
        }

        private void ManualChangeQuantity(int item1)
        {
            // Only negative values and int.MaxValue are rejected. _minQty and _maxQty are not
            // applied, so a typed value can lie outside what stepping allows.
            if (0 <= item1 && item1 < int.MaxValue)
                QuantityToChange = item1;
        }

        private async Task ChangeQuantity(QuantityChangeType quantityChangeType)
        {
            try
            {
                if (quantityChangeType == QuantityChangeType.Increase)
                {
                    // Stops without changing anything when the step would leave the range, so the
                    // buttons can be tapped freely.
                    if (!Increasable)
                        return;
                    QuantityToChange = QuantityToChange + 1;
                }
                else
                {
                    if (!Decreasable)
                        return;
                    QuantityToChange = QuantityToChange - 1;
                }
                RaisePropertyChanged(nameof(Decreasable));
                RaisePropertyChanged(nameof(Increasable));
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
                await ShowGenericErrorMessage();
            }
        }

        /// <summary>
        /// The bounds are recomputed for the new unit first, so the clamps below use limits
        /// expressed in that unit.
        /// </summary>
        private void UomChanged(string newUom)
        {
            SetQuantityBounds(newUom);
            // Going back to the line's stored unit restores the stored quantity instead of
            // converting, so repeated switches do not pile up rounding loss.
            if (PromoReturnLine.QtyUOMKey == newUom)
            {
                QuantityToChange = (int)PromoReturnLine.QtyOrd;
            }
            else
            {
                if (newUom == PromoReturnLine.PromoReturnProduct.IndUOMKey)
                {
                    // Converts by multiplying by the factor, or by 1 when it is missing. For
                    // example, quantity 3 with factor 12 gives 36, and if _maxQty is 30 the result
                    // is clamped to 30. Unlike stepping, this clamp can land exactly on the cap.
                    var qty = (QuantityToChange * (PromoReturnLine.PromoReturnProduct.Ind2SUConv ?? 1));
                    var qtyInt = (int)qty;
                    if (qtyInt < (_maxQty > 0 ? _maxQty : 10000))
                        QuantityToChange = qtyInt;
                    else
                        QuantityToChange = (_maxQty > 0 ? _maxQty : 10000);
                }
                else
                {
                    // Any other unit is treated as the reverse conversion. For example, 40 with
                    // factor 12 truncates to 3, and a result not above _minQty is replaced by
                    // _minQty.
                    var qty = (QuantityToChange / (PromoReturnLine.PromoReturnProduct.Ind2SUConv ?? 1));
                    var qtyInt = (int)qty;
                    if (qtyInt > _minQty)
                    {
                        QuantityToChange = qtyInt;
                    }
                    else
                    {
                        QuantityToChange = _minQty;
                    }
                }
            }
        }

        private void SetQuantityBounds(string uom)
        {
            double conv = (PromoReturnLine.PromoReturnProduct.Ind2SUConv ?? 1);

            // The forecast is expressed in the chosen unit. QtyFcst 10 with factor 12 gives 120
            // when uom is IndUOMKey, and stays 10 otherwise.
            var tQtyFcst = uom == PromoReturnLine.PromoReturnProduct.IndUOMKey ? PromoReturnLine.QtyFcst * conv : PromoReturnLine.QtyFcst;

            // MinQtyOrd and MaxQtyOrd act as percentages off the forecast, and the result is
            // rounded up. The bounds are derived here from the unit selected at open, and
            // again for the new unit on each unit switch.
            var minQty = PromoReturnLine.PromoReturnProduct.MinQtyOrd;
            if (minQty != null)
            {
                // The max bound uses the same formula, so MaxQtyOrd gives a bound above the
                // forecast only when it is negative.
                var min = (1 - ((PromoReturnLine.PromoReturnProduct.MinQtyOrd ?? 0) / 100));
                var minQcalc = tQtyFcst * min;
                // The cast to decimal lets Math.Ceiling round the product up, for example 95.2
                // becomes 96. A NaN or infinite product would throw OverflowException here.
                _minQty = (int)Math.Ceiling((decimal)minQcalc);
            }

            var maxQty = PromoReturnLine.PromoReturnProduct.MaxQtyOrd;
            if (maxQty != null)
            {
                var max = (1 - ((PromoReturnLine.PromoReturnProduct.MaxQtyOrd ?? 0) / 100));
                var maxQcalc = tQtyFcst * max;
                _maxQty = (int)Math.Ceiling((decimal)maxQcalc);
            }

            // The bounds can change without QuantityToChange changing, so the step availability
            // has to be raised here.
            RaisePropertyChanged(nameof(Decreasable));
            RaisePropertyChanged(nameof(Increasable));
        }

        private async Task LoadChangeLog()
        {
            try
            {
                IsLoadingChangeLog = true;
                RaisePropertyChanged(nameof(ShowChangeLog));

                var changelog = await _changeLogService.GetBusinessChangeLog(PromoReturnLine.PromoQuestDetId, "promoquestdet");
                // Sorts newest first for display.
                changelog = changelog.OrderByDescending(x => x.DateGenerated).ToList();
                // After the descending sort, the last entry is the oldest, and it is flagged
                // IsFirst. An empty log yields null and nothing is flagged.
                var first = changelog.LastOrDefault();
                if (first != null)
                    first.IsFirst = true;

                // Replaces the collection rather than filling it, so the ChangeLog setter raises
                // the notifications.
                ChangeLog = new ObservableCollection<BusinessChangelogItem>(changelog);
            }
            catch (Exception ex)
            {
                // On failure the error is reported and a generic message shown, and ChangeLog
                // keeps its previous contents, which are empty on first load.
                _errorReportingService.ReportError(ex);
                await ShowGenericErrorMessage();
            }
            finally
            {
                // Runs on success and failure alike, so the loading state never stays on.
                IsLoadingChangeLog = false;
                RaisePropertyChanged(nameof(ShowChangeLog));
            }
        }

        private async Task SaveQuantity()
        {
            try
            {
                IsSaving = true;
                // A missing Version is sent as 0. The service result decides what happens next: a
                // line means success, and null means the update was refused.
                var updatedLine = await _returnsService.UpdateReturnQuantity(Convert.ToInt64(PromoReturnLine.PromoQuestDetId), PromoReturnLine.Version.GetValueOrDefault(), QuantityToChange, SelectedUom);
                if (updatedLine != null)
                {
                    PromoReturnLine = updatedLine;
                    RaisePropertyChanged(nameof(PromoReturnLine));
                    // Closes the page and passes true back to the caller, after the refreshed line
                    // has replaced the old one.
                    await PopPageModel((object)true, false);
                }
                else
                {
                    // The page stays open with the edited values, so the user can adjust them and
                    // save again.
                    await _dialogService.ShowAlertAsync(GetTranslationForKey("returnsdetail.alert.cannotupdatequantity.label"), GetTranslationForKey("generic.alert.oohno.label"), GetTranslationForKey("generic.alert.ok.button"));
                }
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
                await ShowGenericErrorMessage();
            }
            finally
            {
                // Resets on every path, including after an exception.
                IsSaving = false;
            }
        }
    }
}
