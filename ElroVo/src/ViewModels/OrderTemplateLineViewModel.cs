/*
 * Wraps one order template line for an ordering screen. It tracks the quantity to order, the
 * saving and overlay states and an original quantity, and derives button visibility and quantity
 * limits from the line's basket version and quantity rules. Setting OrderTemplateLine raises the
 * properties derived from the line; the quantity, saving and overlay setters raise the properties
 * they feed. Most computed properties dereference OrderTemplateLine and its QtyRuleSet or Su
 * without null checks, so the line must be assigned before bindings read them.
 */
using System.Threading;
using Talteto.Models.Restaurant.OrderTemplates;
using MvvmHelpers;

namespace ElroVo.ViewModels
{
    public partial class OrderTemplateLineViewModel : ObservableObject
    {
        private OrderTemplateLine _orderTemplateLine;

        public OrderTemplateLine OrderTemplateLine
        {
            get => _orderTemplateLine;
            set
            {
                // Equals is used instead of == because OrderTemplateLine is a reference type that
                // may define its own equality.
                if (Equals(_orderTemplateLine, value)) return;
                _orderTemplateLine = value;
                OnPropertyChanged(nameof(ImageUrl));
                OnPropertyChanged(nameof(IsNew));
                OnPropertyChanged(nameof(IsQuantityZero));
                OnPropertyChanged(nameof(ShowAmount));
                OnPropertyChanged(nameof(ShowAdd));
                OnPropertyChanged(nameof(ShowRemove));
                OnPropertyChanged(nameof(Increasable));
                OnPropertyChanged(nameof(Decreasable));
                OnPropertyChanged(nameof(MinimumBasketQuantity));
                OnPropertyChanged(nameof(MaximumBasketQuantity));
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Same path pattern as OrderProductViewModel.ImageUrl, keyed by the line's Su.
        /// </summary>
        public string ImageUrl => "/products/images/s/" + OrderTemplateLine.Su.SuKey + ".jpg";

        /// <summary>
        /// A line with no basket version is treated as not yet in the basket.
        /// </summary>
        public bool IsNew => !OrderTemplateLine.BasketVersion.HasValue;

        private bool _showOverlay;

        public bool ShowOverlay
        {
            get => _showOverlay;
            set
            {
                if (_showOverlay == value) return;
                SetProperty(ref _showOverlay, value);
                OnPropertyChanged(nameof(Increasable));
                OnPropertyChanged(nameof(Decreasable));
                OnPropertyChanged(nameof(HasQuantity));
                OnPropertyChanged(nameof(ShowAmount));
                OnPropertyChanged(nameof(ShowAdd));
                OnPropertyChanged(nameof(ShowRemove));
                // OriginalQuantity is not computed from the overlay, so raising it here only asks
                // bindings to read it again.
                OnPropertyChanged(nameof(OriginalQuantity));
                OnPropertyChanged();
            }
        }

        private int _quantityToOrder;

        public int QuantityToOrder
        {
            get => _quantityToOrder;
            set
            {
                if (_quantityToOrder == value) return;
                SetProperty(ref _quantityToOrder, value);
                OnPropertyChanged(nameof(Increasable));
                OnPropertyChanged(nameof(Decreasable));
                OnPropertyChanged(nameof(HasQuantity));
                OnPropertyChanged(nameof(ShowAmount));
                OnPropertyChanged(nameof(ShowAdd));
                OnPropertyChanged(nameof(OriginalQuantity));
                OnPropertyChanged();
            }
        }

        private bool _isSaving;

        public bool IsSaving
        {
            get => _isSaving;
            set
            {
                if (_isSaving == value) return;
                SetProperty(ref _isSaving, value);
                OnPropertyChanged(nameof(ShowRemove));
                OnPropertyChanged(nameof(ShowAmount));
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Shown only for a line saved to the basket with a positive basket quantity, and hidden
        /// while a save is running. For example, BasketOrdQty 4 with a version shows; the same line
        /// during IsSaving does not.
        /// </summary>
        public bool ShowAmount => !IsSaving && OrderTemplateLine.BasketOrdQty > 0 && OrderTemplateLine.BasketVersion.HasValue;

        public bool HasQuantity => QuantityToOrder > 0;

        /// <summary>
        /// The add button shows while nothing is to be ordered; remove, for a saved basket line
        /// that is not being saved.
        /// </summary>
        public bool ShowAdd => QuantityToOrder == 0;

        /// <summary>
        /// Remove appears for any saved basket line, whatever its quantity, unless a save is in
        /// progress.
        /// </summary>
        public bool ShowRemove => !IsSaving && OrderTemplateLine.BasketVersion.HasValue;

        /// <summary>
        /// True when the template's default quantity is zero; the default quantity is then greyed.
        /// </summary>
        public bool IsQuantityZero => OrderTemplateLine.DefaultQtyOrd == 0;

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so this reads (a maximum exists and the quantity is
        /// below it) or no maximum exists. Example: maximum 10 and quantity 9 gives true, quantity
        /// 10 gives false; with no maximum it is always true.
        /// </summary>
        public bool Increasable => OrderTemplateLine.QtyRuleSet.MaximumQty is int maximum && QuantityToOrder < maximum || OrderTemplateLine.QtyRuleSet.MaximumQty == null;

        public bool Decreasable
        {
            get
            {
                // Three cases allow decreasing: a saved line above its minimum, for example
                // minimum 2 and quantity 3 (but not 2); an unsaved line with any positive
                // quantity, whatever its minimum; or any line without a minimum at quantity 1 or
                // more.
                if (OrderTemplateLine.QtyRuleSet.MinimumQty is int min && QuantityToOrder > min && OrderTemplateLine.BasketVersion.HasValue
                    || QuantityToOrder > 0 && OrderTemplateLine.BasketVersion.HasValue == false
                    || OrderTemplateLine.QtyRuleSet.MinimumQty == null && QuantityToOrder >= 1)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Stored only, never derived here; its setter raises just itself.
        /// </summary>
        private int _originalQuantity;

        public int OriginalQuantity
        {
            get => _originalQuantity;
            set
            {
                if (_originalQuantity == value) return;
                _originalQuantity = value;
                OnPropertyChanged(nameof(OriginalQuantity));
            }
        }

        /// <summary>
        /// Returns 0 when no rule is set, so 0 means either no limit or a real zero; callers cannot
        /// tell them apart from this value alone.
        /// </summary>
        public int MinimumBasketQuantity => OrderTemplateLine.QtyRuleSet.MinimumQty ?? 0;

        public int MaximumBasketQuantity => OrderTemplateLine.QtyRuleSet.MaximumQty ?? 0;

        /// <summary>
        /// A public field created with each instance; nothing shown here cancels or replaces it.
        /// </summary>
        public CancellationTokenSource Cts = new CancellationTokenSource();
    }
}
