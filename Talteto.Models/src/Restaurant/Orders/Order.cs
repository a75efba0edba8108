/*
 * Each derived property re-reads OrderHeaders on every access. It compares StateKey and ViewName
 * without regard to case and compares Ponor with the local clock, so the results can change as
 * time passes. StateKey and ViewName must be non-null on every header before these properties are
 * read.
 */
using System;
using Talteto.Models.Enums;
using System.Collections.ObjectModel;
using System.Linq;

namespace Talteto.Models.Restaurant.Orders
{
    /// <summary>
    /// A wrapper object for incorporating a group of order headers, provides logic
    /// so the UI can respond to any combination of order header data.
    /// </summary>
    public class Order
    {
        public string Id { get; set; }

        public DateTime? DeliveryDate { get; set; }

        public DateTime? AdjustedDeliveryDate { get; }

        public DateTime? ActualArrivalDate { get; }

        public int? SumLineCountWithQty { get; set; }

        public int? SumSu { get; set; }

        public double? SumPrice { get; set; }

        public string CurrencyKey { get; set; }

        public ObservableCollection<OrderHeader> OrderHeaders { get; set; } = new ObservableCollection<OrderHeader>();

        /// <summary>
        /// Counts headers only when the list is all customer-only or all distribution-only; a mixed
        /// list gives 0. An empty list passes the first All check and counts 0.
        /// </summary>
        public int OpenOrderHeadersCount
        {
            get
            {
                if (OrderHeaders.All(x => x.CustomerOrder != null && x.DistributionOrder == null))
                {
                    return OrderHeaders.Count(x => x.StateKey.ToUpperInvariant() == "OPEN"
                    && x.ViewName.ToUpperInvariant() == "ACTUAL");
                }
                else if (OrderHeaders.All(x => x.DistributionOrder != null && x.CustomerOrder == null))
                {
                    // A null Ponor makes the comparison false, so that header is not counted as
                    // open.
                    return OrderHeaders.Count(x => !(x.StateKey.ToUpperInvariant() == "TRANSFERRED"
                    || x.StateKey.ToUpperInvariant() == "FIXED"
                    || x.StateKey.ToUpperInvariant() == "CANCELLED")
                    && DateTime.Now < x.DistributionOrder.Ponor
                    && x.ViewName.ToUpperInvariant() == "ACTUAL");
                }

                return 0;
            }
        }

        public OrderDeliveryGroup Group
        {
            get
            {
                // Ordered when no header is OPEN, which includes an empty list.
                if (!OrderHeaders.Any(x => x.StateKey.ToUpperInvariant() == "OPEN"))
                    return OrderDeliveryGroup.Ordered;

                return OrderDeliveryGroup.OpenOrder;
            }
        }

        public OrderDeliveryCategory Category
        {
            get
            {
                // An empty list also gives ProposedOrders, because All is true for no elements.
                if (OrderHeaders.All(x => x.CustomerOrder != null && x.DistributionOrder == null))
                    return OrderDeliveryCategory.ProposedOrders;

                if (OrderHeaders.All(x => x.DistributionOrder != null))
                {
                    // Closed only when every Ponor has passed; a header with a null Ponor fails
                    // the comparison and keeps the revision open.
                    if (OrderHeaders.All(x => DateTime.Now > x.DistributionOrder.Ponor))
                        return OrderDeliveryCategory.OrderRevisionClosed;
                }

                // Reached when the headers are all distribution orders but at least one is still
                // before its Ponor.
                if (OrderHeaders.All(x => x.DistributionOrder != null))
                    return OrderDeliveryCategory.OrderRevision;

                // Mixed lists, and customer orders that also carry distribution data, end up here.
                return OrderDeliveryCategory.Unknown;
            }
        }

    }
}
