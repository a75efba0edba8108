/*
 * Backs one product row in a shopping basket. It stores the product, the quantity being edited,
 * the saving and overlay flags, the basket limits and the basket version, and exposes computed
 * flags that decide which controls show and whether the quantity can change. Each stored setter
 * returns early on an equal value. Otherwise it stores the value and raises change events for
 * every computed flag that reads it, so bindings refresh while the flags keep no state of their
 * own.
 */
using System;
using System.Threading;
using Talteto.Models.Shared.Products;
using MvvmHelpers;

namespace ElroVo.ViewModels
{
    public class ProductShoppingBasketViewModel : ObservableObject
    {
        private Product _product;

        public Product Product
        {
            get => _product;
            set
            {
                if (Equals(_product, value))
                {
                    return;
                }

                _product = value;
                // ShowAmount and ShowAdd read Product.CanBeOrderedsw, so they are raised whenever
                // the product instance changes.
                OnPropertyChanged(nameof(ShowAmount));
                OnPropertyChanged(nameof(ShowAdd));
                OnPropertyChanged(nameof(Product));
            }
        }

        /// <summary>
        /// True until a basket version is assigned; the BasketVersion setter raises this flag.
        /// </summary>
        public bool IsNew => BasketVersion == null;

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
                OnPropertyChanged(nameof(ShowAmount));
                OnPropertyChanged(nameof(ShowAdd));
                OnPropertyChanged(nameof(ShowRemove));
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
                OnPropertyChanged(nameof(ShowAmount));
                OnPropertyChanged(nameof(ShowAdd));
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

                // While a save runs, ShowAmount turns false, so both flags that depend on saving
                // are refreshed here.
                SetProperty(ref _isSaving, value);
                OnPropertyChanged(nameof(ShowRemove));
                OnPropertyChanged(nameof(ShowAmount));
                OnPropertyChanged(nameof(IsSaving));
            }
        }

        /// <summary>
        /// Example: not saving, quantity 2, an orderable product and version 1 give true; a null
        /// version or a zero quantity hides the amount.
        /// </summary>
        public bool ShowAmount => IsSaving == false && QuantityToOrder > 0 && Product.CanBeOrderedsw == true && BasketVersion != null;

        public bool ShowAdd => Product.CanBeOrderedsw == true && QuantityToOrder == 0;

        public bool ShowRemove => BasketVersion != null;

        public bool HasQuantity => QuantityToOrder > 0;

        /// <summary>
        /// With MaximumBasketQuantity left at its default of 0, no quantity is below it, so
        /// Increasable stays false until a maximum is set.
        /// </summary>
        public bool Increasable => QuantityToOrder < MaximumBasketQuantity;

        /// <summary>
        /// Rows with a version cannot go below the minimum, and rows without one only need a
        /// positive quantity. Example: minimum 3, version 5 and quantity 3 give false, while
        /// quantity 4 gives true. With no version, quantity 1 gives true whatever the minimum.
        /// </summary>
        public bool Decreasable => (QuantityToOrder > MinimumBasketQuantity && BasketVersion != null) || (QuantityToOrder > 0 && BasketVersion == null);

        private int _minimumBasketQuantity;

        public int MinimumBasketQuantity
        {
            get => _minimumBasketQuantity;
            set
            {
                if (_minimumBasketQuantity == value)
                {
                    return;
                }

                _minimumBasketQuantity = value;
                OnPropertyChanged(nameof(Decreasable));
                OnPropertyChanged(nameof(MinimumBasketQuantity));
            }
        }

        private int _maximumBasketQuantity;

        public int MaximumBasketQuantity
        {
            get => _maximumBasketQuantity;
            set
            {
                if (_maximumBasketQuantity == value)
                {
                    return;
                }

                _maximumBasketQuantity = value;
                OnPropertyChanged(nameof(Increasable));
                OnPropertyChanged(nameof(MaximumBasketQuantity));
            }
        }

        /// <summary>
        /// Null makes IsNew true; this value also drives ShowAmount, ShowRemove and Decreasable, so
        /// all of them are raised.
        /// </summary>
        private int? _basketVersion;
        public int? BasketVersion
        {
            get => _basketVersion;
            set
            {
                if (Nullable.Equals(_basketVersion, value))
                {
                    return;
                }

                _basketVersion = value;
                OnPropertyChanged(nameof(IsNew));
                OnPropertyChanged(nameof(ShowAmount));
                OnPropertyChanged(nameof(ShowRemove));
                OnPropertyChanged(nameof(Decreasable));
                OnPropertyChanged(nameof(BasketVersion));
            }
        }

        private int _originalQuantity;
        public int OriginalQuantity
        {
            get => _originalQuantity;
            set
            {
                if (_originalQuantity == value)
                {
                    return;
                }

                _originalQuantity = value;
                OnPropertyChanged(nameof(OriginalQuantity));
            }
        }

        /// <summary>
        /// Each row gets its own token source; because it is a public field, callers can cancel or
        /// replace it directly.
        /// </summary>
        public CancellationTokenSource Cts = new CancellationTokenSource();
    }
}
