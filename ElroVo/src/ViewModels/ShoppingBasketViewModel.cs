/*
 * Backs one row of an existing basket order: the shipping unit, the quantity being edited, saving
 * and overlay flags, and a quantity rule set that bounds the quantity. Each setter returns early
 * on an equal value and otherwise raises changes for the computed flags that read it. The rule
 * set, version, original quantity and id have internal setters, so only code in this assembly can
 * fill them.
 */
using System;
using System.Threading;
using Talteto.Models.Restaurant.ShoppingBasket;
using MvvmHelpers;

namespace ElroVo.ViewModels
{
    public class ShoppingBasketViewModel : ObservableObject
    {
        private BasketOrderShippingUnit _product;

        public BasketOrderShippingUnit Product
        {
            get => _product;
            set
            {
                if (Equals(_product, value))
                {
                    return;
                }

                _product = value;
                OnPropertyChanged(nameof(Product));
            }
        }


        private bool _showOverlay;
        public bool ShowOverlay
        {
            get => _showOverlay;
            set
            {
                if (_showOverlay == value)
                {
                    return;
                }

                SetProperty(ref _showOverlay, value);
                OnPropertyChanged(nameof(Increasable));
                OnPropertyChanged(nameof(Decreasable));
                OnPropertyChanged(nameof(HasQuantity));
                OnPropertyChanged(nameof(OriginalQuantity));
                OnPropertyChanged(nameof(ShowOverlay));
            }
        }

        private int _quantityToOrder;
        public int QuantityToOrder
        {
            get => _quantityToOrder;
            set
            {
                if (_quantityToOrder == value)
                {
                    return;
                }

                SetProperty(ref _quantityToOrder, value);
                OnPropertyChanged(nameof(Increasable));
                OnPropertyChanged(nameof(Decreasable));
                OnPropertyChanged(nameof(HasQuantity));
                OnPropertyChanged(nameof(OriginalQuantity));
                OnPropertyChanged(nameof(QuantityToOrder));
            }
        }

        private bool _isSaving;

        public bool IsSaving
        {
            get => _isSaving;
            set
            {
                if (_isSaving == value)
                {
                    return;
                }

                SetProperty(ref _isSaving, value);
                OnPropertyChanged(nameof(IsSaving));
            }
        }

        /// <summary>
        /// Both flags are constant: these rows can always be removed and never added.
        /// </summary>
        public bool ShowRemove => true;

        public bool ShowAdd => false;

        public bool HasQuantity => QuantityToOrder > 0;

        /// <summary>
        /// Without a rule set, both step flags are false and the quantity cannot change. With a
        /// rule set, the upper bound is the fixed 10000, not a value read from the rule set.
        /// </summary>
        public bool Increasable => QuantityRuleSet != null && QuantityToOrder < 10000;

        /// <summary>
        /// A null MinimumQuantity counts as 0. Example: minimum 2 and quantity 3 give true, while
        /// quantity 2 gives false. With no minimum, quantity 1 gives true.
        /// </summary>
        public bool Decreasable => QuantityRuleSet != null && QuantityToOrder > QuantityRuleSet.MinimumQuantity.GetValueOrDefault();

        private BasketOrderQuantityRuleSet _quantityRuleSet;
        public BasketOrderQuantityRuleSet QuantityRuleSet
        {
            get => _quantityRuleSet;
            // Raises Increasable and Decreasable because both return false while this is null.
            internal set
            {
                if (Equals(_quantityRuleSet, value))
                {
                    return;
                }

                _quantityRuleSet = value;
                OnPropertyChanged(nameof(Increasable));
                OnPropertyChanged(nameof(Decreasable));
                OnPropertyChanged(nameof(QuantityRuleSet));
            }
        }

        private int? _version;
        public int? Version
        {
            get => _version;
            internal set
            {
                if (Nullable.Equals(_version, value))
                {
                    return;
                }

                _version = value;
                OnPropertyChanged(nameof(Version));
            }
        }

        private int _originalQuantity;
        public int OriginalQuantity
        {
            get => _originalQuantity;
            internal set
            {
                if (_originalQuantity == value)
                {
                    return;
                }

                _originalQuantity = value;
                OnPropertyChanged(nameof(OriginalQuantity));
            }
        }

        private int? _id;
        public int? Id
        {
            get => _id;
            internal set
            {
                if (Nullable.Equals(_id, value))
                {
                    return;
                }

                _id = value;
                OnPropertyChanged(nameof(Id));
            }
        }

        /// <summary>
        /// Each row owns its own token source; as a public field, it can be cancelled or replaced
        /// from outside.
        /// </summary>
        public CancellationTokenSource Cts = new CancellationTokenSource();
    }
}
