/*
 * Holds the bindable state of one distribution order as three nested view models: the order header
 * owns DisplayGroups, each display group owns its OrderLines, and each line keeps order-level
 * values in its Header* properties alongside its own quantities and Product. Every settable
 * property returns early on an equal value, so bindings refresh only on real changes. Computed
 * properties such as ShowDistributionOrderLock, TimerState, IsLocked, Increasable and Decreasable
 * have no backing field and are recalculated on each read from stored values and DateTime.Now.
 * Their change notices are raised by hand from the setters of the inputs they read, so any new
 * input to a computed property needs a matching OnPropertyChanged in that input's setter.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Talteto.Models.Enums;

namespace ElroVo.ViewModels
{
    /// <summary>
    /// Order header: most properties are plain stored values, while Ponor, StateKey and ViewName
    /// feed the computed visibility flags and TimerState.
    /// </summary>
    public class DistributionOrderDetailViewModel : MvvmHelpers.ObservableObject
    {
        #region fields
        /// <summary>
        /// The four sums are typed object, so their setters compare with object.Equals: a boxed int
        /// 5 and a boxed double 5.0 count as different and raise a notice, while two boxed int 5
        /// values count as equal.
        /// </summary>
        private object _CurrencyKey;
        private object _SumLineCountWithQty;
        private object _SumSu;
        private object _SumPrice;
        /// <summary>
        /// A null Ponor makes every lifted comparison against DateTime.Now false in the computed
        /// properties below.
        /// </summary>
        private DateTime? _Ponor;
        private DateTime? _DeliveryDate;
        private string _CustomerOrderGroupKey;
        private string _OrderId;
        private string _OrderType;
        private string _StateKey;
        private string _ViewName;
        private int? _Version;

        // Private backing fields for Xaml property bindings
        private ObservableCollection<DistributionOrderDisplayGroupViewModel> _displayGroups = new ObservableCollection<DistributionOrderDisplayGroupViewModel>();

        #endregion


        #region property access

        public object CurrencyKey
        {
            get { return _CurrencyKey; }
            set
            {
                if (Equals(_CurrencyKey, value))
                    return;
                _CurrencyKey = value;
                OnPropertyChanged();
            }
        }

        public object SumLineCountWithQty
        {
            get { return _SumLineCountWithQty; }
            set
            {
                if (Equals(_SumLineCountWithQty, value))
                    return;
                _SumLineCountWithQty = value;
                OnPropertyChanged();
            }
        }

        public object SumSu
        {
            get { return _SumSu; }
            set
            {
                if (Equals(_SumSu, value))
                    return;
                _SumSu = value;
                OnPropertyChanged();
            }
        }

        public object SumPrice
        {
            get { return _SumPrice; }
            set
            {
                if (Equals(_SumPrice, value))
                    return;
                _SumPrice = value;
                OnPropertyChanged();
            }
        }

        public DateTime? Ponor
        {
            get { return _Ponor; }
            set
            {
                if (Equals(_Ponor, value))
                    return;
                _Ponor = value;
                // These four names are exactly the computed properties whose getters read Ponor;
                // ShowOrderCancelled reads only StateKey and is left out.
                OnPropertyChanged("ShowDistributionOrderLock"); // computed prop
                OnPropertyChanged("ShowDistributionOrderCountdown"); // computed prop
                OnPropertyChanged("ShowDistributionOrderAddProducts"); // computed prop
                OnPropertyChanged("TimerState"); // computed prop
                OnPropertyChanged();
            }
        }

        public DateTime? DeliveryDate
        {
            get { return _DeliveryDate; }
            set
            {
                if (Equals(_DeliveryDate, value))
                    return;
                _DeliveryDate = value;
                OnPropertyChanged();
            }
        }

        public string CustomerOrderGroupKey
        {
            get { return _CustomerOrderGroupKey; }
            // The setter is internal, so only code in this assembly can assign it; the static
            // string.Equals overload compares ordinally and treats two nulls as equal.
            internal set
            {
                if (string.Equals(_CustomerOrderGroupKey, value))
                    return;
                _CustomerOrderGroupKey = value;
                OnPropertyChanged();
            }
        }

        public string OrderId
        {
            get { return _OrderId; }
            internal set
            {
                if (string.Equals(_OrderId, value))
                    return;
                _OrderId = value;
                OnPropertyChanged();
            }
        }

        public string OrderType
        {
            get { return _OrderType; }
            internal set
            {
                if (string.Equals(_OrderType, value))
                    return;
                _OrderType = value;
                OnPropertyChanged();
            }
        }

        public string StateKey
        {
            get { return _StateKey; }
            set
            {
                if (string.Equals(_StateKey, value))
                    return;
                _StateKey = value;
                // StateKey is read by the lock, countdown and cancelled flags;
                // ShowDistributionOrderAddProducts and TimerState do not read it.
                OnPropertyChanged("ShowDistributionOrderLock"); // computed prop
                OnPropertyChanged("ShowDistributionOrderCountdown"); // computed prop
                OnPropertyChanged("ShowOrderCancelled"); // computed prop
                OnPropertyChanged();
            }
        }

        public string ViewName
        {
            get { return _ViewName; }
            set
            {
                if (string.Equals(_ViewName, value))
                    return;
                _ViewName = value;
                // ViewName is read by the lock, countdown and add-products flags, not by
                // ShowOrderCancelled or TimerState.
                OnPropertyChanged("ShowDistributionOrderLock"); // computed prop
                OnPropertyChanged("ShowDistributionOrderCountdown");
                OnPropertyChanged("ShowDistributionOrderAddProducts"); // computed prop
                OnPropertyChanged();
            }
        }

        public int? Version
        {
            get { return _Version; }
            set
            {
                if (Equals(_Version, value))
                    return;
                _Version = value;
                OnPropertyChanged();
            }
        }


        #endregion

        #region computedProperties

        /// <summary>
        /// True only in the ACTUAL view when the state is TRANSFERRED or FIXED or Ponor is already
        /// past. Both sides are upper-cased, so 'fixed' or 'Actual' match too. StateKey and
        /// ViewName must be non-null when read, since ToUpperInvariant is called on them directly.
        /// Example: ViewName 'actual', StateKey 'Open', Ponor an hour ago gives true; the same with
        /// a null Ponor gives false.
        /// </summary>
        public bool ShowDistributionOrderLock
        {
            get
            {
                return (StateKey.ToUpperInvariant() == "TRANSFERRED".ToUpperInvariant() || StateKey.ToUpperInvariant() == "FIXED".ToUpperInvariant() || DateTime.Now > Ponor) &&
                       ViewName.ToUpperInvariant() == "ACTUAL".ToUpperInvariant();
            }
        }

        /// <summary>
        /// Shows in the ACTUAL view while the state is none of TRANSFERRED, FIXED or CANCELLED and
        /// Ponor is still ahead. With a non-null Ponor and a state other than CANCELLED, it is true
        /// exactly when ShowDistributionOrderLock is false, except at the instant Ponor equals now,
        /// when both are false.
        /// </summary>
        public bool ShowDistributionOrderCountdown
        {
            get
            {
                return StateKey.ToUpperInvariant() != "TRANSFERRED".ToUpperInvariant() &&
                       StateKey.ToUpperInvariant() != "FIXED".ToUpperInvariant() &&
                       StateKey.ToUpperInvariant() != "CANCELLED".ToUpperInvariant() &&
                       DateTime.Now < Ponor &&
                       ViewName.ToUpperInvariant() == "ACTUAL".ToUpperInvariant();
            }
        }

        /// <summary>
        /// Matches CANCELLED in any letter case.
        /// </summary>
        public bool ShowOrderCancelled
        {
            get { return StateKey.ToUpperInvariant() == "CANCELLED".ToUpperInvariant(); }
        }

        /// <summary>
        /// Ignores StateKey entirely: it needs only the ACTUAL view and a Ponor still ahead, so a
        /// FIXED order before its Ponor still shows this flag.
        /// </summary>
        public bool ShowDistributionOrderAddProducts
        {
            get
            {
                return DateTime.Now < Ponor && ViewName.ToUpperInvariant() == "ACTUAL".ToUpperInvariant();
            }
        }

        public ObservableCollection<DistributionOrderDisplayGroupViewModel> DisplayGroups
        {
            get { return _displayGroups; }
            set
            {
                // ObservableCollection does not override Equals, so this is a reference check:
                // assigning a different collection with the same items still notifies, while
                // editing the current collection raises only its own CollectionChanged.
                if (Equals(_displayGroups, value))
                    return;
                _displayGroups = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Maps hours left until Ponor onto five steps with strict greater-than thresholds of 24,
        /// 18, 12 and 6. Example: 20 hours left gives Percent75, exactly 24 hours also gives
        /// Percent75, and a Ponor already past gives a negative value and Percent0. A null Ponor
        /// returns Percent100. Bindings see a new value only when TimerState is notified, which the
        /// Ponor setter does.
        /// </summary>
        public TimerState TimerState
        {
            get
            {
                if (Ponor != null)
                {
                    // Ponor is non-null here, so the subtraction yields a non-null TimeSpan and
                    // .Value cannot throw.
                    var transforHours1 = (Ponor - DateTime.Now).Value.TotalHours;
                    if (transforHours1 > 24)
                        return TimerState.Percent100;
                    if (transforHours1 > 18)
                        return TimerState.Percent75;
                    if (transforHours1 > 12)
                        return TimerState.Percent50;
                    if (transforHours1 > 6)
                        return TimerState.Percent25;

                    return TimerState.Percent0;
                }

                return TimerState.Percent100;
            }
        }

        #endregion
    }

    /// <summary>
    /// One display group: an id and the order lines listed under it.
    /// </summary>
    public class DistributionOrderDisplayGroupViewModel : MvvmHelpers.ObservableObject
    {
        #region fields
        private string _DisplayGroupId;

        private ObservableCollection<DistributionOrderLineViewModel> _OrderLines = new ObservableCollection<DistributionOrderLineViewModel>();
        #endregion

        #region property access

        public string DisplayGroupId
        {
            get { return _DisplayGroupId; }
            set
            {
                if (string.Equals(_DisplayGroupId, value))
                    return;
                _DisplayGroupId = value;
                OnPropertyChanged("DisplayGroupKey");
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Parses DisplayGroupId as an integer with 0 as fallback: '12' gives 12, while null, empty
        /// or 'A1' give 0, so '0' and an unparsable id yield the same key.
        /// </summary>
        public int DisplayGroupKey
        {
            get
            {
                return int.TryParse(DisplayGroupId, out var result) ? result : 0;
            }
        }

        public ObservableCollection<DistributionOrderLineViewModel> OrderLines
        {
            get { return _OrderLines; }
            set
            {
                if (Equals(_OrderLines, value))
                    return;
                _OrderLines = value;
                OnPropertyChanged();
            }
        }
        #endregion
    }

    /// <summary>
    /// One editable order line: stored quantities, limits and flags, plus computed flags deciding
    /// whether the quantity may be raised or lowered.
    /// </summary>
    public class DistributionOrderLineViewModel : MvvmHelpers.ObservableObject
    {
        #region fields
        /// <summary>
        /// Of the Header* values, HeaderPonor feeds IsLocked and HeaderViewName feeds
        /// CanChangeQuantity.
        /// </summary>
        private string _HeaderStateKey;
        private int? _HeaderVersion;
        private DateTime? _HeaderOrderDate;
        private DateTime? _HeaderPonor;
        private string _HeaderViewName;
        private string _LineId;
        private string _LineType;
        private int? _MinimumQuantity;
        private int? _MaximumQuantity;
        private int? _Factor;
        private bool? _Fixed;
        private bool _CanAdd;
        private bool _CanCut;
        private DateTime? _Ponor;
        private int? _TotalUpdates;
        private double? _OrderedAmount;
        private double? _LastRevisedAmount;
        private int? _Version;
        private string _DisplayGroupId;
        private string _Origin;
        #endregion


        #region property access

        public string HeaderStateKey
        {
            get { return _HeaderStateKey; }
            set
            {
                if (string.Equals(_HeaderStateKey, value))
                    return;
                _HeaderStateKey = value;
                OnPropertyChanged();
            }
        }

        public int? HeaderVersion
        {
            get { return _HeaderVersion; }
            set
            {
                if (Equals(_HeaderVersion, value))
                    return;
                _HeaderVersion = value;
                OnPropertyChanged();
            }
        }

        public DateTime? HeaderOrderDate
        {
            get { return _HeaderOrderDate; }
            set
            {
                if (Equals(_HeaderOrderDate, value))
                    return;
                _HeaderOrderDate = value;
                OnPropertyChanged();
            }
        }

        public DateTime? HeaderPonor
        {
            get { return _HeaderPonor; }
            set
            {
                if (Equals(_HeaderPonor, value))
                    return;
                _HeaderPonor = value;
                // IsLocked reads HeaderPonor and both edit flags read IsLocked; CanChangeQuantity
                // reads the line's own Ponor, not this one.
                OnPropertyChanged("IsLocked");
                OnPropertyChanged("Increasable");
                OnPropertyChanged("Decreasable");
                OnPropertyChanged();
            }
        }

        public string HeaderViewName
        {
            get { return _HeaderViewName; }
            set
            {
                if (string.Equals(_HeaderViewName, value))
                    return;
                _HeaderViewName = value;
                // CanChangeQuantity requires HeaderViewName to be exactly 'ACTUAL', and both edit
                // flags follow from it.
                OnPropertyChanged("CanChangeQuantity");
                OnPropertyChanged("Increasable");
                OnPropertyChanged("Decreasable");
                OnPropertyChanged();
            }
        }

        public string LineId
        {
            get { return _LineId; }
            set
            {
                if (string.Equals(_LineId, value))
                    return;
                _LineId = value;
                OnPropertyChanged();
            }
        }

        public string LineType
        {
            get { return _LineType; }
            set
            {
                if (string.Equals(_LineType, value))
                    return;
                _LineType = value;
                OnPropertyChanged();
            }
        }

        public int? MinimumQuantity
        {
            get { return _MinimumQuantity; }
            set
            {
                if (Equals(_MinimumQuantity, value))
                    return;
                _MinimumQuantity = value;
                OnPropertyChanged();
            }
        }

        public int? MaximumQuantity
        {
            get { return _MaximumQuantity; }
            set
            {
                if (Equals(_MaximumQuantity, value))
                    return;
                _MaximumQuantity = value;
                OnPropertyChanged();
            }
        }

        public int? Factor
        {
            get { return _Factor; }
            set
            {
                if (Equals(_Factor, value))
                    return;
                _Factor = value;
                OnPropertyChanged();
            }
        }

        public bool? Fixed
        {
            get { return _Fixed; }
            set
            {
                if (Equals(_Fixed, value))
                    return;
                _Fixed = value;
                // Fixed feeds CanChangeQuantity and IsLocked, and through them both edit flags, so
                // every quantity flag is notified.
                OnPropertyChanged("CanChangeQuantity");
                OnPropertyChanged("Increasable");
                OnPropertyChanged("Decreasable");
                OnPropertyChanged("IsLocked");
                OnPropertyChanged();
            }
        }

        public bool CanAdd
        {
            get { return _CanAdd; }
            set
            {
                if (_CanAdd == value)
                    return;
                _CanAdd = value;
                OnPropertyChanged("Increasable");
                OnPropertyChanged();
            }
        }

        public bool CanCut
        {
            get { return _CanCut; }
            set
            {
                if (_CanCut == value)
                    return;
                _CanCut = value;
                OnPropertyChanged("Decreasable");
                OnPropertyChanged();
            }
        }

        public DateTime? Ponor
        {
            get { return _Ponor; }
            set
            {
                if (Equals(_Ponor, value))
                    return;
                _Ponor = value;
                OnPropertyChanged("CanChangeQuantity");
                OnPropertyChanged("Increasable");
                OnPropertyChanged("Decreasable");
                OnPropertyChanged("IsLocked");
                OnPropertyChanged();
            }
        }

        public int? TotalUpdates
        {
            get { return _TotalUpdates; }
            set
            {
                if (Equals(_TotalUpdates, value))
                    return;
                _TotalUpdates = value;
                OnPropertyChanged();
            }
        }

        public double? OrderedAmount
        {
            get { return _OrderedAmount; }
            set
            {
                if (Equals(_OrderedAmount, value))
                    return;
                _OrderedAmount = value;
                OnPropertyChanged("State"); // computed prop
                OnPropertyChanged();
            }
        }

        public double? LastRevisedAmount
        {
            get { return _LastRevisedAmount; }
            set
            {
                if (Equals(_LastRevisedAmount, value))
                    return;
                _LastRevisedAmount = value;
                OnPropertyChanged();
            }
        }

        public int? Version
        {
            get { return _Version; }
            set
            {
                if (Equals(_Version, value))
                    return;
                _Version = value;
                OnPropertyChanged();
            }
        }

        public string DisplayGroupId
        {
            get { return _DisplayGroupId; }
            set
            {
                if (string.Equals(_DisplayGroupId, value))
                    return;
                _DisplayGroupId = value;
                OnPropertyChanged();
            }
        }

        public string Origin
        {
            get { return _Origin; }
            set
            {
                if (string.Equals(_Origin, value))
                    return;
                _Origin = value;
                OnPropertyChanged("State"); // computed prop
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// A line starts with a new OrderProductViewModel; if a caller assigns null, both totals
        /// fall back to 0.
        /// </summary>
        private OrderProductViewModel _Product = new OrderProductViewModel();

        public OrderProductViewModel Product
        {
            get { return _Product; }
            set
            {
                if (Equals(_Product, value))
                    return;
                _Product = value;
                OnPropertyChanged("TotalQuantity"); // computed prop
                OnPropertyChanged("TotalPrice"); // computed prop
                OnPropertyChanged();
            }
        }

        public double TotalQuantity
        {
            get
            {
                // Multiplies RevisedAmount by Product.Ind2SUConv and casts to double: a factor of
                // 6 and RevisedAmount 4 give 24.
                return Product != null ? (double)(Product.Ind2SUConv * RevisedAmount) : 0d;
            }
        }

        public double TotalPrice
        {
            get
            {
                // Same shape with Product.PricePerSU: 2.5 times RevisedAmount 4 gives 10.
                return Product != null ? (double)(Product.PricePerSU * RevisedAmount) : 0d;
            }
        }

        #endregion

        #region computedProperties

        public bool CanChangeQuantity
        {
            get
            {
                // The conditional operator binds looser than &&, so this reads: if HeaderViewName
                // is exactly 'ACTUAL' (case-sensitive, unlike the header flags), the line's Ponor
                // is still ahead and Fixed has a value, return !Fixed; otherwise false. A null
                // Fixed or null Ponor blocks changes.
                return (this.HeaderViewName == "ACTUAL" && this.Ponor > DateTime.Now && this.Fixed.HasValue ? !this.Fixed.Value : false);
            }
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so this is: HeaderPonor not yet passed AND (Fixed is
        /// true OR the line's Ponor has passed while Fixed is not true). A null HeaderPonor makes
        /// it false. Example: HeaderPonor tomorrow, line Ponor yesterday, Fixed null gives true;
        /// once HeaderPonor passes it is false whatever Fixed holds.
        /// </summary>
        public bool IsLocked => DateTime.Now <= HeaderPonor && (!Fixed.GetValueOrDefault() && DateTime.Now > Ponor || (Fixed ?? false));

        private double _revisedAmount;
        public double RevisedAmount
        {
            get { return _revisedAmount; }
            set
            {
                if (_revisedAmount == value)
                    return;
                // SetProperty from MvvmHelpers stores the value and raises the change for this
                // property before the extra notices below.
                SetProperty(ref _revisedAmount, value);

                OnPropertyChanged("Increasable");
                OnPropertyChanged("Decreasable");
                OnPropertyChanged("CanChangeQuantity");
                OnPropertyChanged("IsLocked");
                OnPropertyChanged("OriginalQuantity");
                OnPropertyChanged("TotalQuantity"); // computed prop
                OnPropertyChanged("TotalPrice"); // computed prop
                OnPropertyChanged("State"); // computed prop
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Raising needs CanAdd, an editable line, no lock and no save in progress.
        /// </summary>
        public bool Increasable
        {
            get
            {
                return CanAdd && CanChangeQuantity && !IsLocked && !IsSaving;
            }
        }

        public bool Decreasable
        {
            get
            {
                // The first group simplifies to CanCut || OriginalQuantity != RevisedAmount:
                // without cut rights the quantity may still be lowered while it differs from its
                // value before editing. Example: CanCut false, OriginalQuantity 5, RevisedAmount 7
                // allows decreasing; back at 5 it does not. The int is widened to double for the
                // comparison.
                return (!CanCut && OriginalQuantity != RevisedAmount || CanCut) && CanChangeQuantity && !IsLocked && !IsSaving;
            }
        }

        public bool ShowOverlay
        {
            get { return _showOverlay; }
            set
            {
                if (_showOverlay == value)
                    return;
                SetProperty(ref _showOverlay, value);
                OnPropertyChanged();
            }
        }

        public bool IsSaving
        {
            get { return _isSaving; }
            set
            {
                if (_isSaving == value)
                    return;
                SetProperty(ref _isSaving, value);
                // While IsSaving is true both Increasable and Decreasable are false.
                OnPropertyChanged("Increasable");
                OnPropertyChanged("Decreasable");
                OnPropertyChanged();
            }
        }
        #endregion

        private bool _showOverlay;
        private bool _isSaving;
        private int _OriginalQuantity;

        /// <summary>
        /// Quantity before editing
        /// <br>Kept here because RevisedAmount gets set multiple times during editing via binding</br>
        /// </summary>
        public int OriginalQuantity
        {
            get { return _OriginalQuantity; }
            set
            {
                if (_OriginalQuantity == value)
                    return;
                _OriginalQuantity = value;
                // Decreasable is the only computed property reading OriginalQuantity.
                OnPropertyChanged("Decreasable");
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// A public field rather than a notifying property, created with each line; replacing it
        /// raises no PropertyChanged.
        /// </summary>
        public System.Threading.CancellationTokenSource Cts = new System.Threading.CancellationTokenSource();
    }
}
