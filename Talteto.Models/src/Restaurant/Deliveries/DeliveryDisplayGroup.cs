/*
 * Groups delivery lines under a string id that is also read as a number.
 */
using System;
using System.Collections.ObjectModel;

namespace Talteto.Models.Restaurant.Deliveries
{
    public class DeliveryDisplayGroup
	{
		public string DisplayGroupId { get; set; }

		/// <summary>
		/// A null, non-numeric or out-of-range id gives 0. For example, "10" gives 10 and "A1"
		/// gives 0.
		/// </summary>
		public int DisplayGroupKey { 
			get {
				int i;
				if(Int32.TryParse(DisplayGroupId, out i))
					return i;
				return 0;
			} 
		}

        public ObservableCollection<DeliveryLine> DeliveryLines { get; set; } = new ObservableCollection<DeliveryLine>();
	}
}
