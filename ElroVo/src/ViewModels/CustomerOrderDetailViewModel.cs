/*
 * Holds bindable view-model types for a customer order detail screen: an order header, its display
 * groups of order lines, SSCC selection entries, delivery groupings and selectable display groups.
 * Most types derive from ObservableObject, and every setter returns early when the value is
 * unchanged, stores it, and raises PropertyChanged for itself and for the computed properties that
 * read it, so bound views re-read flags such as ShowCustomerOrderConfirm or Increasable. The
 * header owns DisplayGroups, each group owns OrderLines, and each line derives its totals and
 * State from QuantityToOrder, QuantityProposed, Origin and Product. Computed flags compare state
 * and view strings case-insensitively by upper-casing both sides, and most call ToUpperInvariant
 * directly, so those strings must be non-null before a flag is read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using MvvmHelpers;
using System.Collections.ObjectModel;
using Talteto.Models.Enums;

namespace ElroVo.ViewModels
{
    /// <summary>
    /// Order header shown on the detail screen; several computed flags derive from StateKey,
    /// ViewName and CanBeConfirmed, and their setters raise the flag names as strings, so renaming
    /// a flag means updating those literals too.
    /// </summary>
    public class CustomerOrderDetailViewModel : ObservableObject
    {
		object currencyKey;
		/// <summary>
		/// Typed as object, so the static Equals defers to the stored value's own Equals: a newly
		/// boxed 5 replacing a boxed 5 counts as unchanged and raises nothing.
		/// </summary>
		public object CurrencyKey
		{
			get { return currencyKey; }
			set
			{
				if (Equals(currencyKey, value))
					return;
				currencyKey = value;
                OnPropertyChanged(nameof(CurrencyKey));
			}
		}

		object sumLineCountWithQty;
		public object SumLineCountWithQty
		{
			get { return sumLineCountWithQty; }
			set
			{
				if (Equals(sumLineCountWithQty, value))
					return;
				sumLineCountWithQty = value;
                OnPropertyChanged(nameof(SumLineCountWithQty));
			}
		}

		object sumSu;
		public object SumSu
		{
			get { return sumSu; }
			set
			{
				if (Equals(sumSu, value))
					return;
				sumSu = value;
                OnPropertyChanged(nameof(SumSu));
			}
		}

		object sumPrice;
		public object SumPrice
		{
			get { return sumPrice; }
			set
			{
				if (Equals(sumPrice, value))
					return;
				sumPrice = value;
                OnPropertyChanged(nameof(SumPrice));
			}
		}

		DateTime? orderDate;
		/// <summary>
		/// Besides itself, this setter announces TimerState, the only property derived from
		/// OrderDate.
		/// </summary>
		public DateTime? OrderDate
		{
			get { return orderDate; }
			set
			{
				if (orderDate == value)
					return;
				orderDate = value;
                OnPropertyChanged("TimerState");
                OnPropertyChanged(nameof(OrderDate));
			}
		}

		DateTime? deliveryDate;
		public DateTime? DeliveryDate
		{
			get { return deliveryDate; }
			set
			{
				if (deliveryDate == value)
					return;
				deliveryDate = value;
                OnPropertyChanged(nameof(DeliveryDate));
			}
		}

		string customerOrderGroupKey;
		public string CustomerOrderGroupKey
		{
			get { return customerOrderGroupKey; }
			// Only code in the same assembly can assign this key; outside callers can read and
			// bind to it but not change it.
			internal set
			{
				if (string.Equals(customerOrderGroupKey, value, StringComparison.Ordinal))
					return;
				customerOrderGroupKey = value;
                OnPropertyChanged(nameof(CustomerOrderGroupKey));
			}
		}

		string orderId;
		public string OrderId
		{
			get { return orderId; }
			internal set
			{
				if (string.Equals(orderId, value, StringComparison.Ordinal))
					return;
				orderId = value;
                OnPropertyChanged(nameof(OrderId));
			}
		}

		string orderType;
		public string OrderType
		{
			get { return orderType; }
			internal set
			{
				if (string.Equals(orderType, value, StringComparison.Ordinal))
					return;
				orderType = value;
                OnPropertyChanged(nameof(OrderType));
			}
		}

		bool? canBeConfirmed;
		/// <summary>
		/// A change can flip ShowCustomerOrderConfirm, which treats null the same as false, so that
		/// flag is announced as well.
		/// </summary>
		public bool? CanBeConfirmed
		{
			get { return canBeConfirmed; }
			set
			{
				if (canBeConfirmed == value)
					return;
				canBeConfirmed = value;
                OnPropertyChanged("ShowCustomerOrderConfirm");
                OnPropertyChanged(nameof(CanBeConfirmed));
			}
		}

		string stateKey;
		/// <summary>
		/// Every Show flag except none reads StateKey, so all five are announced before StateKey
		/// itself.
		/// </summary>
		public string StateKey
		{
			get { return stateKey; }
			set
			{
				if (string.Equals(stateKey, value, StringComparison.Ordinal))
					return;
				stateKey = value;
                OnPropertyChanged("ShowCustomerOrderLock");
                OnPropertyChanged("ShowCustomerOrderCountdown");
                OnPropertyChanged("ShowOrderCancelled");
                OnPropertyChanged("ShowCustomerOrderAddProducts");
                OnPropertyChanged("ShowCustomerOrderConfirm");
                OnPropertyChanged(nameof(StateKey));
			}
		}

		string viewName;
		/// <summary>
		/// Only the three flags that also test ViewName are announced; ShowOrderCancelled and
		/// ShowCustomerOrderAddProducts ignore the view and keep their values.
		/// </summary>
		public string ViewName
		{
			get { return viewName; }
			set
			{
				if (string.Equals(viewName, value, StringComparison.Ordinal))
					return;
				viewName = value;
                OnPropertyChanged("ShowCustomerOrderLock");
                OnPropertyChanged("ShowCustomerOrderCountdown");
                OnPropertyChanged("ShowCustomerOrderConfirm");
                OnPropertyChanged(nameof(ViewName));
			}
		}

		int? version;
		public int? Version
		{
			get { return version; }
			set
			{
				if (version == value)
					return;
				version = value;
                OnPropertyChanged(nameof(Version));
			}
		}

		/// <summary>
		/// True for a state other than OPEN or CANCELLED while the view is ACTUAL, in any letter
		/// case, e.g. StateKey "Confirmed" with ViewName "actual" gives true. Throws if StateKey or
		/// ViewName is null.
		/// </summary>
		public bool ShowCustomerOrderLock
		{
            get { return StateKey.ToUpperInvariant() != "OPEN".ToUpperInvariant() && 
                            StateKey.ToUpperInvariant() != "CANCELLED".ToUpperInvariant() && 
                            ViewName.ToUpperInvariant() == "ACTUAL".ToUpperInvariant(); }
		}

        /// <summary>
        /// Within the ACTUAL view this splits the states with ShowCustomerOrderLock: OPEN shows the
        /// countdown, CANCELLED shows neither, and any other state shows the lock.
        /// </summary>
        public bool ShowCustomerOrderCountdown
        {
            get { return StateKey.ToUpperInvariant() == "OPEN".ToUpperInvariant() && 
                         ViewName.ToUpperInvariant() == "ACTUAL".ToUpperInvariant(); }
        }

		/// <summary>
		/// Depends on StateKey alone, so it holds in any view.
		/// </summary>
		public bool ShowOrderCancelled
		{
            get { return StateKey.ToUpperInvariant() == "CANCELLED".ToUpperInvariant(); }
		}

        public bool ShowCustomerOrderAddProducts
        {
            get { return StateKey.ToUpperInvariant() == "OPEN".ToUpperInvariant(); }
        }

        /// <summary>
        /// CanBeConfirmed of null counts as false, and the null-conditional makes a null ViewName
        /// compare unequal to ACTUAL and yield false; StateKey, though, must still be non-null.
        /// </summary>
        public bool ShowCustomerOrderConfirm
        {
            get { return CanBeConfirmed.GetValueOrDefault() &&
                         StateKey.ToUpperInvariant() == "OPEN".ToUpperInvariant() && 
                         ViewName?.ToUpperInvariant() == "ACTUAL".ToUpperInvariant(); }
        }

        /// <summary>
        /// Starts as an empty collection, so bindings have a list before any data arrives; adding
        /// or removing groups is reported by the collection, while assigning a new collection
        /// raises DisplayGroups.
        /// </summary>
        ObservableCollection<CustomerOrderDisplayGroupViewModel> displayGroups = new ObservableCollection<CustomerOrderDisplayGroupViewModel>();
        public ObservableCollection<CustomerOrderDisplayGroupViewModel> DisplayGroups
        {
            get { return displayGroups; }
            set 
            {
                if (Equals(displayGroups, value))
                    return;
                displayGroups = value;
                OnPropertyChanged(nameof(DisplayGroups));
            }
        }

        /// <summary>
        /// Buckets the hours left until OrderDate into thresholds of 24, 18, 12 and 6; with no
        /// OrderDate it reports the 24-hour bucket. The result depends on the clock, yet only the
        /// OrderDate setter raises a change for it, so a view shows a new bucket only when it
        /// re-reads the property.
        /// </summary>
        public TimerState TimerState
        {
            get
            {
                if (OrderDate != null)
                {
                    // Positive when OrderDate lies ahead. Example: 10 hours ahead gives 10, which
                    // fails the 24, 18 and 12 tests and passes 6, returning _6; any time already
                    // past gives a negative count and falls to _0.
                    var hours = OrderDate?.Subtract(DateTime.Now).TotalHours;
                    if (hours > 24.0)
                        return TimerState._24;
                    else if (hours > 18.0)
                        return TimerState._18;
                    else if (hours > 12.0)
                        return TimerState._12;
                    else if (hours > 6.0)
                        return TimerState._6;    
                    return TimerState._0;
                }
                return TimerState._24;
            }
        }
    }

    /// <summary>
    /// Plain container grouping order lines under one display group id; it raises no change events,
    /// so replacing DisplayGroupId or OrderLines is not seen by bindings.
    /// </summary>
    public class CustomerOrderDisplayGroupViewModel
    {
        public string DisplayGroupId
        {
            get;
            set;	
        }

        /// <summary>
        /// Numeric form of DisplayGroupId for sorting or matching: "12" gives 12, while null, empty
        /// or non-numeric text such as "A1" gives 0, so such ids all share key 0.
        /// </summary>
        public int DisplayGroupKey
        {
            get
            {
                int numKey;
                if (int.TryParse(this.DisplayGroupId, out numKey))
                {
                    return numKey;
                }
                return 0;
            }
        }

        public ObservableCollection<CustomerOrderLineViewModel> OrderLines
        {
            get;
            set;
        } = new ObservableCollection<CustomerOrderLineViewModel>();
    }

    /// <summary>
    /// One editable order line; header state is copied onto each line through HeaderStateKey,
    /// HeaderVersion and HeaderOrderDate, and its edit flags combine that state with per-line
    /// permissions and saving status.
    /// </summary>
    public class CustomerOrderLineViewModel : ObservableObject
    {
        /// <summary>
        /// Created with each line and exposed as a field; nothing in this class cancels, replaces
        /// or disposes it.
        /// </summary>
        public CancellationTokenSource Cts = new CancellationTokenSource();

        string headerStateKey;
        /// <summary>
        /// Copy of the owning header's state; a change alters whether the line may be edited, so
        /// all four edit flags are announced.
        /// </summary>
        public string HeaderStateKey
        {
            get { return headerStateKey; }
            set
            {
                if (string.Equals(headerStateKey, value, StringComparison.Ordinal))
                    return;
                headerStateKey = value;
                OnPropertyChanged(nameof(CanChangeQuantity));
                OnPropertyChanged(nameof(Increasable));
                OnPropertyChanged(nameof(Decreasable));
                OnPropertyChanged(nameof(IsLocked));
                OnPropertyChanged(nameof(HeaderStateKey));
            }
        }

        int? headerVersion;
        public int? HeaderVersion
        {
            get { return headerVersion; }
            set
            {
                if (headerVersion == value)
                    return;
                headerVersion = value;
                OnPropertyChanged(nameof(HeaderVersion));
            }
        }

        DateTime? headerOrderDate;
        public DateTime? HeaderOrderDate
        {
            get { return headerOrderDate; }
            set
            {
                if (headerOrderDate == value)
                    return;
                headerOrderDate = value;
                OnPropertyChanged(nameof(HeaderOrderDate));
            }
        }

        string lineId;
        public string LineId
        {
            get { return lineId; }
            set
            {
                if (string.Equals(lineId, value, StringComparison.Ordinal))
                    return;
                lineId = value;
                OnPropertyChanged(nameof(LineId));
            }
        }

        string lineType;
        public string LineType
        {
            get { return lineType; }
            set
            {
                if (string.Equals(lineType, value, StringComparison.Ordinal))
                    return;
                lineType = value;
                OnPropertyChanged(nameof(LineType));
            }
        }

        int? minimumQuantity;
        public int? MinimumQuantity
        {
            get { return minimumQuantity; }
            set
            {
                if (minimumQuantity == value)
                    return;
                minimumQuantity = value;
                OnPropertyChanged(nameof(MinimumQuantity));
            }
        }

        int? maximumQuantity;
        public int? MaximumQuantity
        {
            get { return maximumQuantity; }
            set
            {
                if (maximumQuantity == value)
                    return;
                maximumQuantity = value;
                OnPropertyChanged(nameof(MaximumQuantity));
            }
        }

        int? factor;
        public int? Factor
        {
            get { return factor; }
            set
            {
                if (factor == value)
                    return;
                factor = value;
                OnPropertyChanged(nameof(Factor));
            }
        }

        int? quantityProposed;
        /// <summary>
        /// State is computed from the gap between QuantityToOrder and this value, so it is
        /// announced too.
        /// </summary>
        public int? QuantityProposed
        {
            get { return quantityProposed; }
            set
            {
                if (quantityProposed == value)
                    return;
                quantityProposed = value;
                OnPropertyChanged(nameof(State));
                OnPropertyChanged(nameof(QuantityProposed));
            }
        }

        double? onhand;
        public double? Onhand
        {
            get { return onhand; }
            set
            {
                if (onhand == value)
                    return;
                onhand = value;
                OnPropertyChanged(nameof(Onhand));
            }
        }

        double? usage7days;
        public double? Usage7days
        {
            get { return usage7days; }
            set
            {
                if (usage7days == value)
                    return;
                usage7days = value;
                OnPropertyChanged(nameof(Usage7days));
            }
        }

        double? usagePerDay;
        public double? UsagePerDay
        {
            get { return usagePerDay; }
            set
            {
                if (usagePerDay == value)
                    return;
                usagePerDay = value;
                OnPropertyChanged(nameof(UsagePerDay));
            }
        }

        double? openQtyDeli;
        public double? OpenQtyDeli
        {
            get { return openQtyDeli; }
            set
            {
                if (openQtyDeli == value)
                    return;
                openQtyDeli = value;
                OnPropertyChanged(nameof(OpenQtyDeli));
            }
        }

        int? version;
        public int? Version
        {
            get { return version; }
            set
            {
                if (version == value)
                    return;
                version = value;
                OnPropertyChanged(nameof(Version));
            }
        }

        bool fixedItem;
        /// <summary>
        /// Fixed decides which of CanChangeQuantity and IsLocked can be true in an OPEN header, so
        /// both are announced along with the add and cut flags built on them.
        /// </summary>
        public bool Fixed
        {
            get { return fixedItem; }
            set
            {
                if (fixedItem == value)
                    return;
                fixedItem = value;
                OnPropertyChanged(nameof(CanChangeQuantity));
                OnPropertyChanged(nameof(Increasable));
                OnPropertyChanged(nameof(Decreasable));
                OnPropertyChanged(nameof(IsLocked));
                OnPropertyChanged(nameof(Fixed));
            }
        }

        bool canAdd;
        public bool CanAdd
        {
            get { return canAdd; }
            set
            {
                if (canAdd == value)
                    return;
                canAdd = value;
                OnPropertyChanged(nameof(Increasable));
                OnPropertyChanged(nameof(CanAdd));
            }
        }

        bool canCut;
        public bool CanCut
        {
            get { return canCut; }
            set
            {
                if (canCut == value)
                    return;
                canCut = value;
                OnPropertyChanged(nameof(Decreasable));
                OnPropertyChanged(nameof(CanCut));
            }
        }

        string displayGroupId;
        public string DisplayGroupId
        {
            get { return displayGroupId; }
            set
            {
                if (string.Equals(displayGroupId, value, StringComparison.Ordinal))
                    return;
                displayGroupId = value;
                OnPropertyChanged(nameof(DisplayGroupId));
            }
        }

        string origin;
        /// <summary>
        /// A change can move the line into or out of the New state, so State is announced.
        /// </summary>
        public string Origin
        {
            get { return origin; }
            set
            {
                if (string.Equals(origin, value, StringComparison.Ordinal))
                    return;
                origin = value;
                OnPropertyChanged(nameof(State));
                OnPropertyChanged(nameof(Origin));
            }
        }

        global::Talteto.Models.Restaurant.Orders.UserInfoData orderException;
        public global::Talteto.Models.Restaurant.Orders.UserInfoData OrderException
        {
            get { return orderException; }
            set
            {
                if (Equals(orderException, value))
                    return;
                orderException = value;
                OnPropertyChanged(nameof(OrderException));
            }
        }

        /// <summary>
        /// Starts as a fresh product, so totals have a source before data arrives; assigning null
        /// makes TotalQuantity and TotalPrice return 0.0 instead of throwing.
        /// </summary>
        OrderProductViewModel product = new OrderProductViewModel();
        public OrderProductViewModel Product
        {
            get { return product; }
            set
            {
                if (Equals(product, value))
                    return;
                product = value;
                OnPropertyChanged(nameof(TotalQuantity));
                OnPropertyChanged(nameof(TotalPrice));
                OnPropertyChanged(nameof(Product));
            }
        }

        /// <summary>
        /// Editable only while the header is OPEN and the line is not Fixed; IsLocked is the same
        /// test with Fixed required, so the two are never both true. HeaderStateKey must be
        /// non-null.
        /// </summary>
        public bool CanChangeQuantity
        {
            get { return HeaderStateKey.ToUpperInvariant() == "OPEN".ToUpperInvariant() && !Fixed; }
        }

        public bool IsLocked
        {
            get { return HeaderStateKey.ToUpperInvariant() == "OPEN".ToUpperInvariant() && Fixed; }
        }

        /// <summary>
        /// Classifies the line by how the ordered quantity compares with the proposal, unless
        /// Origin marks it as CON. Origin must be non-null, since it is upper-cased directly.
        /// </summary>
        public OrderLineState State
        {
            get
            {                
                // Nullable difference, separate from the OriginalQuantity property: a null
                // QuantityProposed makes it null, every comparison below then fails, and the line
                // reports New.
                var originalQuantity = QuantityToOrder - QuantityProposed;

                if (Origin.ToUpperInvariant() == "CON")
                {
                    return OrderLineState.New;
                }
                else
                {
                    if (originalQuantity == 0)
                    {
                        return OrderLineState.Confirmed;
                    }
                    else
                    {
                        // Example: proposed 5, ordering 8 gives 3 and Modified; proposed 5,
                        // ordering 2 gives -3 and NotConfirmed; ordering exactly the proposal
                        // gives 0 and Confirmed. A negative difference with a proposal of 0 arises
                        // only from a negative QuantityToOrder and falls through to New.
                        if (originalQuantity > 0)
                            return OrderLineState.Modified;
                        else if (originalQuantity < 0)
                        {
                            if (QuantityProposed != 0)
                                return OrderLineState.NotConfirmed;
                        }
                        return OrderLineState.New;
                    }
                }
            }
        }

        /// <summary>
        /// Quantity converted through the product's Ind2SUConv factor, e.g. a factor of 6 and 3
        /// ordered gives 18.0.
        /// </summary>
        public double TotalQuantity
        {
            get
            {
                if (Product != null)
                {
                    return (double)(Product.Ind2SUConv * QuantityToOrder);
                }
                return 0.0;
            }
        }

        /// <summary>
        /// Product's PricePerSU times the ordered count, announced by the Product and
        /// QuantityToOrder setters.
        /// </summary>
        public double TotalPrice
        {
            get
            {
                if (Product != null)
                {
                    return (double)(Product.PricePerSU * QuantityToOrder);
                }
                return 0.0;
            }
        }

        int _quantityToOrder;
        public int QuantityToOrder
        {
            get { return _quantityToOrder; }
            set
            {
                if (_quantityToOrder == value)
                    return;
                // SetProperty stores the value and raises the change; the lines after it announce
                // everything derived from the quantity, including State and both totals.
                SetProperty(ref _quantityToOrder, value);
                OnPropertyChanged(nameof(Increasable));
                OnPropertyChanged(nameof(Decreasable));
                OnPropertyChanged(nameof(CanChangeQuantity));
                OnPropertyChanged(nameof(IsLocked));
                OnPropertyChanged(nameof(OriginalQuantity));
                OnPropertyChanged(nameof(State));
                OnPropertyChanged(nameof(TotalQuantity));
                OnPropertyChanged(nameof(TotalPrice));
                OnPropertyChanged(nameof(QuantityToOrder));
            }
        }

        /// <summary>
        /// Adding needs the line's CanAdd permission, an editable line, and no save in progress, so
        /// the button is disabled while IsSaving is true.
        /// </summary>
        public bool Increasable
        {
            get { return CanAdd && CanChangeQuantity && !IsLocked && !IsSaving; }
        }

        /// <summary>
        /// Same rule as Increasable but gated by CanCut, announced from the CanCut, HeaderStateKey,
        /// Fixed, QuantityToOrder and IsSaving setters.
        /// </summary>
        public bool Decreasable
        {
            get { return CanCut && CanChangeQuantity && !IsLocked && !IsSaving; }
        }

        bool _showOverlay;
        public bool ShowOverlay
        {
            get { return _showOverlay; }
            set
            {
                if (_showOverlay == value)
                    return;
                SetProperty(ref _showOverlay, value);
                OnPropertyChanged(nameof(ShowOverlay));
            }
        }

        bool _isSaving;
        /// <summary>
        /// Toggled around a save so that both Increasable and Decreasable turn false for its
        /// duration and back afterwards.
        /// </summary>
        public bool IsSaving
        {
            get { return _isSaving; }
            set
            {
                if (_isSaving == value)
                    return;
                SetProperty(ref _isSaving, value);
                OnPropertyChanged(nameof(Increasable));
                OnPropertyChanged(nameof(Decreasable));
                OnPropertyChanged(nameof(IsSaving));
            }
        }

        int origQuantity;
        /// <summary>
        /// Assignable only within the assembly; its value is stored separately and is not derived
        /// from QuantityToOrder or QuantityProposed.
        /// </summary>
        public int OriginalQuantity
        {
            get { return origQuantity; }
            internal set 
            {
                if (origQuantity == value)
                    return;
                origQuantity = value;
                OnPropertyChanged(nameof(OriginalQuantity));
            }
        }
    }


    /// <summary>
    /// Selectable entry identified by a temperature group key and an SSCC; identity comes from
    /// those two strings alone, so IsSelected plays no part in equality.
    /// </summary>
    public class SSCCGroupViewModel : ObservableObject
    {
        public SSCCGroupViewModel()
        {

        }

        public SSCCGroupViewModel(string tempKey, string sscc)
        {
            TemperatureGroupKey = tempKey;
            SSCC = sscc;
        }

        string temperatureGroupKey;

        public string TemperatureGroupKey
        {
            get { return temperatureGroupKey; }
            set
            {
                if (string.Equals(temperatureGroupKey, value, StringComparison.Ordinal))
                    return;
                temperatureGroupKey = value;
                OnPropertyChanged(nameof(TemperatureGroupKey));
            }
        }

        string sscc;
        public string SSCC
        {
            get { return sscc; }
            set
            {
                if (string.Equals(sscc, value, StringComparison.Ordinal))
                    return;
                sscc = value;
                OnPropertyChanged(nameof(SSCC));
            }
        }

        bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected == value)
                    return;
                SetProperty(ref _isSelected, value);
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        /// <summary>
        /// Ordinal string comparison of both keys; null or a different type yields false, and two
        /// entries with null keys in the same places are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var ssccgvm = obj as SSCCGroupViewModel;
            if (ssccgvm is null)
                return false;

            return TemperatureGroupKey == ssccgvm.TemperatureGroupKey && SSCC == ssccgvm.SSCC;
        }

        /// <summary>
        /// Combines both keys by XOR, so both must be non-null here; because the hash depends on
        /// settable keys, an entry in a hashed collection is found only while they stay unchanged.
        /// </summary>
        public override int GetHashCode()
        {
            return TemperatureGroupKey.GetHashCode() ^ SSCC.GetHashCode();
        }
    }

    /// <summary>
    /// Keyed group of delivery entries built on MvvmHelpers' Grouping, with a Status that bindings
    /// can observe.
    /// </summary>
    public class DeliveryGrouping : MvvmHelpers.Grouping<string, object>
    {

        OrderDeliveryGroup orderDeliveryGroup;
        public OrderDeliveryGroup Status
        {
            get { return orderDeliveryGroup; }
            set
            {
                if (orderDeliveryGroup == value)
                    return;
                orderDeliveryGroup = value;
                // This class is a collection rather than an ObservableObject, so it raises the
                // change through the collection's own overload that takes
                // PropertyChangedEventArgs.
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Status)));
            }
        }

        public DeliveryGrouping(string key, IEnumerable<object> entries) : base(key, entries)
        {
        }
    }

    /// <summary>
    /// Selectable display group for a filter list, identified by Id and shown by Name, with
    /// equality by reference since Equals is not overridden.
    /// </summary>
    public class DisplayGroupViewModel : ObservableObject
    {
        string id;
        public string Id
        {
            get { return id; }
            set
            {
                if (string.Equals(id, value, StringComparison.Ordinal))
                    return;
                id = value;
                OnPropertyChanged(nameof(Id));
            }
        }

        string name;
        public string Name
        {
            get { return name; }
            set
            {
                if (string.Equals(name, value, StringComparison.Ordinal))
                    return;
                name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected == value)
                    return;
                SetProperty(ref _isSelected, value);
                OnPropertyChanged(nameof(IsSelected));
            }
        }
    }
}
