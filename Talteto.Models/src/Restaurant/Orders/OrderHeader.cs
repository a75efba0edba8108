/*
 * Status sets the kind of header, and a non-null CustomerOrder wins over DistributionOrder. The
 * lock and countdown flags combine Status with StateKey and ViewName compared without regard to
 * case, and distribution orders also compare Ponor with the local clock. TimerState sorts the
 * hours left into bands. StateKey and ViewName must be set before any flag is read.
 */
using Talteto.Models.Enums;
using System;

namespace Talteto.Models.Restaurant.Orders
{
    /// <summary>
    /// A representation of a customer order or a distribution order.
    /// </summary>
    public class OrderHeader
    {
        public string Id { get; set; }

        public string OrderId { get; set; }

        public string OrderKey { get; set; }

        public string OrderType { get; set; }

        public string StateKey { get; set; }

        public string ViewName { get; set; }

        public string CustOrdGrpKey { get; set; }

        public int? Version { get; set; }

        public int? SumLineCountWithQty { get; set; }

        public int? SumSu { get; set; }

        public double? SumPrice { get; set; }

        public string CurrencyKey { get; set; }

        public DateTime? DeliveryDate { get; set; }

        public CustomerOrderHeader CustomerOrder { get; set; }

        public DistributionOrderHeader DistributionOrder { get; set; }

        #region Logic Properties

        /// <summary>
        /// True for an ACTUAL customer order in any state except OPEN or CANCELLED. Because
        /// &amp;&amp; stops early, StateKey is read only after Status matches.
        /// </summary>
        public bool ShowCustomerOrderLock =>
            Status == OrderDeliveryStatus.CustomerOrder
            && StateKey.ToUpperInvariant() != "OPEN"
            && StateKey.ToUpperInvariant() != "CANCELLED"
            && ViewName.ToUpperInvariant() == "ACTUAL";

        /// <summary>
        /// The Status test runs first, so DistributionOrder is non-null when Ponor is read. A null
        /// Ponor makes the comparison false, so such an order locks only when it is TRANSFERRED or
        /// FIXED.
        /// </summary>
        public bool ShowDistributionOrderLock =>
            Status == OrderDeliveryStatus.DistributionOrder
            && (StateKey.ToUpperInvariant() == "TRANSFERRED"
            || StateKey.ToUpperInvariant() == "FIXED"
            || DateTime.Now > DistributionOrder.Ponor)
            && ViewName.ToUpperInvariant() == "ACTUAL";

        /// <summary>
        /// The customer-order counterpart of the lock: an ACTUAL order that is still OPEN shows the
        /// countdown.
        /// </summary>
        public bool ShowCustomerOrderCountdown =>
            Status == OrderDeliveryStatus.CustomerOrder
            && StateKey.ToUpperInvariant() == "OPEN"
            && ViewName.ToUpperInvariant() == "ACTUAL";

        /// <summary>
        /// The state test is the inverse of the lock test and also excludes CANCELLED. A null Ponor
        /// makes the comparison false, so no countdown is shown.
        /// </summary>
        public bool ShowDistributionOrderCountdown =>
            Status == OrderDeliveryStatus.DistributionOrder
            && !(StateKey.ToUpperInvariant() == "TRANSFERRED"
            || StateKey.ToUpperInvariant() == "FIXED"
            || StateKey.ToUpperInvariant() == "CANCELLED")
            && DateTime.Now < DistributionOrder.Ponor
            && ViewName.ToUpperInvariant() == "ACTUAL";

        /// <summary>
        /// Ignores Status and ViewName and looks only at the state.
        /// </summary>
        public bool ShowOrderCancelled => StateKey.ToUpperInvariant() == "CANCELLED";

        /// <summary>
        /// Customer orders show OrderId. Distribution orders, and headers with neither part, show
        /// OrderKey.
        /// </summary>
        public string HeaderOrderIdKey => CustomerOrder == null ? OrderKey : OrderId;

        public OrderDeliveryStatus Status
        {
            get
            {
                if (CustomerOrder != null)
                    return OrderDeliveryStatus.CustomerOrder;

                if (DistributionOrder != null)
                    return OrderDeliveryStatus.DistributionOrder;

                return OrderDeliveryStatus.None;
            }
        }

        public TimerState TimerState
        {
            get
            {
                // Uses OrderDate when CustomerOrder exists, even if OrderDate is null, and uses
                // Ponor otherwise; it does not fall back to Ponor.
                var date = CustomerOrder != null ? CustomerOrder?.OrderDate : DistributionOrder?.Ponor;

                if (date != null)
                {
                    // Negative once the date has passed, which falls through to Red.
                    var totalHours = (date - DateTime.Now).Value.TotalHours;

                    // The tests are strict: 20 hours left fails > 24 but passes > 18, so the
                    // result is Green, and exactly 24 hours is also Green.
                    if (totalHours > 24)
                        return TimerState.Full;

                    if (totalHours > 18)
                        return TimerState.Green;

                    if (totalHours > 12)
                        return TimerState.Yellow;

                    if (totalHours > 6)
                        return TimerState.Orange;

                    return TimerState.Red;
                }

                // With no date, including a customer order without an OrderDate, the result is
                // Full.
                return TimerState.Full;
            }
        }

        #endregion
    }
}
