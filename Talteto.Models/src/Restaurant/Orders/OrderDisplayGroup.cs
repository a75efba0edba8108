using System.Collections.ObjectModel;

namespace Talteto.Models.Restaurant.Orders
{
    /// <summary>
    /// Representation of a grouping of order lines.
    /// </summary>
    public class OrderDisplayGroup
    {
        /// <summary>
        /// Unique identifier for the display group.
        /// </summary>
        public string DisplayGroupId { get; set; }

        /// <summary>
        /// Order lines in the group.
        /// </summary>
        public ObservableCollection<OrderLine> OrderLines { get; set; } = new ObservableCollection<OrderLine>();
    }
}
