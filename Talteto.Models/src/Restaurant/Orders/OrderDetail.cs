using Talteto.Models.Restaurant.Deliveries;
using System.Collections.ObjectModel;

namespace Talteto.Models.Restaurant.Orders
{
    /// <summary>
    /// A wrapper object containing an order header and multiple grouped order detail lines.
    /// </summary>
    public class OrderDetail
    {
        /// <summary>
        /// The order header containing the general data.
        /// </summary>
        public OrderHeader OrderHeader { get; set; }

        /// <summary>
        /// Collection of different order daily order details grouped
        /// to create compartments of data.
        /// </summary>
        public ObservableCollection<OrderDisplayGroup> DisplayGroups { get; set; } = new ObservableCollection<OrderDisplayGroup>();

    }

}
