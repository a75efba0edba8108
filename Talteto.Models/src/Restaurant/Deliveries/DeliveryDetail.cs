/*
 * Pairs a delivery group header with its display groups, whose collection starts empty and raises
 * change notifications.
 */
using System.Collections.ObjectModel;

namespace Talteto.Models.Restaurant.Deliveries
{
    public class DeliveryDetail
	{
		public DeliveryGroup DeliveryGroup { get; set; }
		public ObservableCollection<DeliveryDisplayGroup> DisplayGroups { get; set; } = new ObservableCollection<DeliveryDisplayGroup>();
	}
}
