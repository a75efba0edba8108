/*
 * Models one delivery, deriving its group and category from ViewName and an adjusted date from its
 * delay events. OrderGroups and DelayEvents start empty, so the delay members work before data
 * arrives. ViewName must be set before Group or IsHistory is read.
 */
using Talteto.Models.Driver;
using Talteto.Models.Enums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Talteto.Models.Restaurant.Deliveries
{
	public class Delivery
	{
		public string Id { get; set; }

		public ObservableCollection<DeliveryOrderGroup> OrderGroups { get; set; } = new ObservableCollection<DeliveryOrderGroup>();

		public DateTime? ActualArrivalDate { get; set; }

		public DateTime? DeliveryDate { get; set; }

		public string DeliveryId { get; set; }

		public string DeliveryKey { get; set; }

		public string StateKey { get; set; }

		public bool? CameInLate { get; set; }

		/// <summary>
		/// Any view other than HISTORY, including ACTUAL, counts as in delivery.
		/// </summary>
		public OrderDeliveryGroup Group => IsHistory 
			? OrderDeliveryGroup.Delivered 
			: OrderDeliveryGroup.InDelivery;

		/// <summary>
		/// This test is case-sensitive, unlike IsHistory. Only exactly "ACTUAL" maps to on its way,
		/// while "actual", "HISTORY" or null map to arrived.
		/// </summary>
		public OrderDeliveryCategory Category  => ViewName == "ACTUAL" 
													? OrderDeliveryCategory.DeliveryOnItsWay
													: OrderDeliveryCategory.DeliveryArrived;

		public bool? CanBeConfirmed { get; set; }

		/// <summary>
		/// A null DelayMinutes counts as 0. For example, delays of 15, null and 10 give 25.
		/// </summary>
		public int TotalMinutesDelayed => DelayEvents.Sum(x => Convert.ToInt32(x.DelayMinutes.GetValueOrDefault()));

		/// <summary>
		/// Returns null when there is no DeliveryDate or the total delay is not positive, so a zero
		/// delay gives null rather than the original date. For example, 10:00 with 25 minutes of
		/// delay gives 10:25.
		/// </summary>
		public DateTime? AdjustedDeliveryDate => DeliveryDate != null && TotalMinutesDelayed > 0
														? DeliveryDate?.AddMinutes(TotalMinutesDelayed)
														: null;

		public string CheckSwipeState { get; set; }

		public string CheckSwipeUser { get; set; }

		public bool IsLocalCompleted { get; set; }

		public string DeliReviewedBy { get; set; }

		public DateTime? DeliReviewedAt { get; set; }

		public DateTime? CheckSwipeDate { get; set; }

		public int? Version { get; set; }

		public int? CountBlockList { get; set; }

		public string ViewName { get; set; }

		/// <summary>
		/// Compares case-insensitively by upper-casing both sides, and throws if ViewName is null.
		/// </summary>
		public bool IsHistory => ViewName.ToUpperInvariant() == "HISTORY".ToUpperInvariant();

		public IList<DelayEvent> DelayEvents { get; set; } = new List<DelayEvent>();
	}
}
