/*
 * Page model for choosing how much of one distribution order line candidate to add to an order.
 * Init takes the candidate and seeds the quantity from its rule set. The plus and minus commands
 * then step QuantityToAdd by the rule set's Factor within its minimum and maximum. A typed
 * quantity that is not a multiple of Factor opens a validation overlay with a rounded-up
 * suggestion, and the correction command applies the user's choice. AddToOrder sends SuKey,
 * quantity and RefDistOrdLineId to the order service and, on success, pops back with true so the
 * list page reloads.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Talteto.Models.Restaurant.Orders;
using Talteto.Shared.Controls.Overlays;
using Talteto.Shared.Helpers;
using Talteto.Shared.Services.Restaurant.Interfaces;
using Xamarin.Forms;

namespace ElroVo.PageModels.Restaurant
{
    public class DistributionOrderAddProductDetailPageModel : BasePageModel
    {
        private readonly IOrderService _orderService;
        private DistributionOrderLineCandidate _product;
        private string _orderId;
        private ICommand _addQuantityCommand;
        private ICommand _removeQuantityCommand;
        private ICommand _addToOrderCommand;
        private ICommand _manualChangeCommand;
        private ICommand _manualChangeCorrectionCommand;
        /// <summary>
        /// Suggested replacement for a rejected manual entry, computed in
        /// ShowMultiplesValidationOverlay as the next multiple of Factor.
        /// </summary>
        private int _roundedQty;
        private string _multiplesQty;
        private string _suggestedQty;
        private string _previousQty;
        /// <summary>
        /// Built in SetupOverlays and handed to ShowOverlay whenever a typed quantity fails the
        /// multiples check.
        /// </summary>
        private Overlay _multiplesValidationOverlay;
        /// <summary>
        /// Set in Init from the rule set, with 0 when MinimumQty is null and 1 when Factor is null.
        /// </summary>
        private int? _selectedItemMinimumQty;
        private int? _selectedItemFactor;
        private int _quantityToAdd;
        private int _totalQuantity;


        /// <summary>
        /// Increasable and Decreasable read the product's rule set, so they are raised along with
        /// Product whenever the candidate changes.
        /// </summary>
        public DistributionOrderLineCandidate Product
        {
            get
            {
                return _product;
            }
            set
            {
                if (Equals(_product, value))
                {
                    return;
                }

                _product = value;
                RaisePropertyChanged(nameof(Increasable));
                RaisePropertyChanged(nameof(Decreasable));
                RaisePropertyChanged(nameof(Product));
            }
        }
        public string OrderId
        {
            get
            {
                return _orderId;
            }
            set
            {
                if (string.Equals(_orderId, value, StringComparison.Ordinal))
                {
                    return;
                }

                _orderId = value;
                RaisePropertyChanged(nameof(OrderId));
            }
        }
        public ICommand AddQuantityCommand
        {
            get
            {
                return _addQuantityCommand;
            }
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
            get
            {
                return _removeQuantityCommand;
            }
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

        public ICommand AddToOrderCommand
        {
            get
            {
                return _addToOrderCommand;
            }
            set
            {
                if (Equals(_addToOrderCommand, value))
                {
                    return;
                }

                _addToOrderCommand = value;
                RaisePropertyChanged(nameof(AddToOrderCommand));
            }
        }

        public ICommand ManualChangeCommand
        {
            get
            {
                return _manualChangeCommand;
            }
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
            get
            {
                return _manualChangeCorrectionCommand;
            }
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
                RaisePropertyChanged(nameof(RoundedQty));
            }
        }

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
                RaisePropertyChanged(nameof(MultiplesQty));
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
                RaisePropertyChanged(nameof(SuggestedQty));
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
                RaisePropertyChanged(nameof(PreviousQty));
            }
        }

        public Overlay MultiplesValidationOverlay
        {
            get
            {
                return _multiplesValidationOverlay;
            }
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

        public int? SelectedItemMinimumQty
        {
            get
            {
                return _selectedItemMinimumQty;
            }
            set
            {
                if (Nullable.Equals(_selectedItemMinimumQty, value))
                {
                    return;
                }

                _selectedItemMinimumQty = value;
                RaisePropertyChanged(nameof(SelectedItemMinimumQty));
            }
        }

        public int? SelectedItemFactor
        {
            get
            {
                return _selectedItemFactor;
            }
            set
            {
                if (Nullable.Equals(_selectedItemFactor, value))
                {
                    return;
                }

                _selectedItemFactor = value;
                RaisePropertyChanged(nameof(SelectedItemFactor));
            }
        }
        /// <summary>
        /// The setter also raises Increasable and Decreasable because both compare against this
        /// value. Assigning the current value returns early and raises nothing, which is why other
        /// code steps it down and back up to force notifications.
        /// </summary>
        public int QuantityToAdd
        {
            get
            {
                return _quantityToAdd;
            }
            set
            {
                if (_quantityToAdd == value)
                {
                    return;
                }

                _quantityToAdd = value;
                RaisePropertyChanged(nameof(Increasable));
                RaisePropertyChanged(nameof(Decreasable));
                RaisePropertyChanged(nameof(QuantityToAdd));
            }
        }
        /// <summary>
        /// Only assigned in Init, where it starts at the same value as QuantityToAdd.
        /// </summary>
        public int TotalQuantity
        {
            get
            {
                return _totalQuantity;
            }
            set
            {
                if (_totalQuantity == value)
                {
                    return;
                }

                _totalQuantity = value;
                RaisePropertyChanged(nameof(TotalQuantity));
            }
        }
        /// <summary>
        /// False when Product is null or AddSW is not true. A null MaximumQty means a cap of 10000,
        /// so with quantity 9990 and no maximum this is true.
        /// </summary>
        public bool Increasable
        {
            get { return Product?.QtyRuleSet.AddSW == true && QuantityToAdd < (Product?.QtyRuleSet.MaximumQty ?? 10000); }
        }

        /// <summary>
        /// False when Product is null or CutSW is not true. A null MinimumQty counts as 0 here,
        /// although RemoveQuantity uses 1 as its own default.
        /// </summary>
        public bool Decreasable
        {
            get { return Product?.QtyRuleSet.CutSW == true && QuantityToAdd > (Product?.QtyRuleSet.MinimumQty ?? 0); }
        }




        /// <summary>
        /// ManualChangeCommand expects a Tuple whose Item1 is the typed quantity.
        /// ManualChangeCorrectionCommand expects the quantity the user picked in the validation
        /// overlay.
        /// </summary>
        public DistributionOrderAddProductDetailPageModel(IOrderService orderService)
        {
            _orderService = orderService;
            AddQuantityCommand = new Command(AddQuantity);
            RemoveQuantityCommand = new Command(RemoveQuantity);
            AddToOrderCommand = new Command(async () => await AddToOrder());
            ManualChangeCommand = new Command<Tuple<int, object>>((Tuple<int, object> x) => ManualChangeQuantity(x.Item1, x.Item2));
            ManualChangeCorrectionCommand = new Command<int>((int val) => ManualChangeCorrectionQty(val));
            // Closing the overlay keeps the stored quantity. The -1/+1 step raises QuantityToAdd
            // twice, so a bound entry still showing the rejected text reads the stored value
            // again. Nothing ends up changed.
            CloseOverlayCommand = new Command(() =>
            {
                IsOverlayVisible = false;
                if (Product is not null)
                {
                    QuantityToAdd -= 1;
                    QuantityToAdd += 1;
                }
            });
        }

        /// <summary>
        /// Only a DistributionOrderLineCandidate is acted on. Other init data leaves Product null,
        /// and AddQuantity, RemoveQuantity and ManualChangeQuantity dereference Product without a
        /// check. With Factor 6 the quantity starts at 6; with a null Factor it starts at 1.
        /// </summary>
        public override void Init(object initData)
        {
            base.Init(initData);
            if (initData is DistributionOrderLineCandidate candidate)
            {
                Product = candidate;
                SelectedItemMinimumQty = Product.QtyRuleSet.MinimumQty ?? 0;
                SelectedItemFactor = Product.QtyRuleSet.Factor ?? 1;
                QuantityToAdd = Product.QtyRuleSet.Factor ?? 1;
                TotalQuantity = Product.QtyRuleSet.Factor ?? 1;
            }
        }

        /// <summary>
        /// A true result pops this page with true, which the caller's ReverseInit treats as a
        /// change to reload for. A false result shows the cannot-add alert. An exception is
        /// reported and shows the same alert. The finally block resets IsSaving on every path.
        /// </summary>
        public async Task AddToOrder()
        {
            try
            {
                IsOverlayVisible = false;
                IsSaving = true;
                IsSavingText = GetTranslationForKey("distributionorderaddproduct.info.addingproduct.label");
                bool result =
                    await _orderService.AddProductToDistOrder(Product.SuKey, QuantityToAdd, Product.RefDistOrdLineId);
                if (result)
                {
                    await PopPageModel(true);
                }
                else
                {
                    await _dialogService.ShowAlertAsync(
                        GetTranslationForKey("distributionorderaddproduct.alert.cantaddtoorder.label"),
                        GetTranslationForKey("generic.error.erroroccurredtitle.label"),
                        GetTranslationForKey("generic.alert.ok.button"));
                }


            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
                // Cleared before the alert is awaited, so the saving indicator is gone while the
                // alert is on screen.
                IsSaving = false;
                await _dialogService.ShowAlertAsync(
                    GetTranslationForKey("distributionorderaddproduct.alert.cantaddtoorder.label"),
                    GetTranslationForKey("generic.error.erroroccurredtitle.label"),
                    GetTranslationForKey("generic.alert.ok.button"));
            }
            finally
            {
                IsSaving = false;
            }
        }

        public void AddQuantity()
        {
            // Steps up by Factor only if the result stays within the maximum (10000 when
            // MaximumQty is null). With quantity 12, Factor 6 and maximum 15, 18 exceeds 15 and
            // nothing changes. A null Factor adds 0.
            var max = Product.QtyRuleSet.MaximumQty ?? 10000;
            if (QuantityToAdd + (Product.QtyRuleSet.Factor ?? 0) <= max)
            {
                QuantityToAdd = QuantityToAdd + (Product.QtyRuleSet.Factor ?? 0);
            }
        }

        public void RemoveQuantity()
        {
            // Steps down by Factor only if the result stays at or above the minimum, which
            // defaults to 1 here. With quantity 6, Factor 6 and a null MinimumQty, 0 is below 1,
            // so the quantity stays 6.
            var min = Product.QtyRuleSet.MinimumQty ?? 1;
            if (QuantityToAdd - (Product.QtyRuleSet.Factor ?? 0) >= min)
            {
                QuantityToAdd = QuantityToAdd - (Product.QtyRuleSet.Factor ?? 0);
            }
        }

        private void ManualChangeQuantity(int item1, object item2)
        {
            // Accepts any non-negative value when Factor is 1 or null, and otherwise only exact
            // multiples. With Factor 6, entering 12 is accepted and entering 10 opens the overlay.
            // Minimum and maximum are not checked on this path. When Factor is null, the modulo
            // yields null, so the null check at the end decides.
            if (item1 >= 0 && (Product.QtyRuleSet.Factor == 1 || item1 % Product.QtyRuleSet.Factor == 0 || Product.QtyRuleSet.Factor == null))
            {
                QuantityToAdd = item1;
                // Raised explicitly because typing the current value makes the QuantityToAdd
                // setter return without notifying.
                RaisePropertyChanged(nameof(Increasable));
                RaisePropertyChanged(nameof(Decreasable));
            }
            else
            {
                // Any overlay already showing is hidden before the validation overlay replaces it.
                IsOverlayVisible = false;
                ShowMultiplesValidationOverlay(item1);
            }
        }

        /// <summary>
        /// Sets the chosen quantity, then steps it down and back up so bindings refresh even if qty
        /// equals the current value. The finally block closes the overlay whether or not that
        /// succeeded.
        /// </summary>
        private void ManualChangeCorrectionQty(int qty)
        {
            try
            {
                QuantityToAdd = qty;
                QuantityToAdd -= 1;
                QuantityToAdd += 1;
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

        private void ShowMultiplesValidationOverlay(int item1)
        {
            OverlayTitle = GetTranslationForKey("productcatalog.title.multiplesvalidation.label");
            if (Product is not null)
            {
                // The null-coalescing applies to the division, so a null Factor gives Ceiling(1) *
                // 1 = 1. With input 10 and Factor 6: 10/6 ≈ 1.67, ceiling 2, times 6 gives 12.
                var rounded = (int)(Math.Ceiling(item1 / (decimal?)Product.QtyRuleSet.Factor ?? decimal.One) *
                                    (Product.QtyRuleSet.Factor ?? 1));
                // A zero result means the input rounded to zero. For example, -4 with Factor 6
                // gives ceiling(-0.67) = 0. The suggestion then falls back to one Factor.
                RoundedQty = rounded != 0 ? rounded : Product.QtyRuleSet.Factor ?? 0;
                MultiplesQty = string.Format("{0}", Product.QtyRuleSet.Factor);
                SuggestedQty = string.Format("{0}", RoundedQty);
                // QuantityToAdd was not changed by the rejected entry, so this shows the last
                // accepted quantity.
                PreviousQty = string.Format("{0}", QuantityToAdd);
            }
            HasLightOverlayHeader = true;
            OverlayHeaderBackgroundColor = ResourceFinder.Get<Color>("medium_blue");
            // Shows the instance built in SetupOverlays; before that has run, the property is
            // still null.
            ShowOverlay(MultiplesValidationOverlay);
        }

        /// <summary>
        /// The overlay content is the view named MultiplesValidation, looked up among CurrentPage's
        /// resources, so CurrentPage must be set when this runs.
        /// </summary>
        protected override void SetupOverlays()
        {
            base.SetupOverlays();
            MultiplesValidationOverlay = new Overlay()
            {
                Template = new ControlTemplate(typeof(ProductOverlayTemplate)),
                Content = ResourceFinder.GetLocalResource<View>(CurrentPage, "MultiplesValidation")
            };
        }
    }
}
