using Talteto.Models.Driver;
using System;
using System.Collections.Generic;

namespace Talteto.Models.Restaurant.Deliveries
{
    /// <summary>
    /// Model for the driver delivery confirmation view
    /// </summary>
    public class DeliverySummary
	{
		/// <summary>
		/// Null until a supplier claim exists for this delivery.
		/// </summary>
		public long? SuppDCClaimId { get; set; }

		public string DeliKey { get; set; }

		public DateTime? DeliDate { get; set; }

		public DateTime? PlannedArrivalDate { get; set; }

		public DateTime? ActualArrivalDate { get; set; }

		public SignatureInfo Signature { get; set; }

		/// <summary>
		/// Tells whether the one-way empties section applies to this delivery.
		/// </summary>
		public bool? AvailableOneWayEmpties { get; set; }

		public bool? AvailableChildAidBags { get; set; }

		public QIPConfiguration QIPConfiguration { get; set; }

		public PickupRaHead PickupRaHead { get; set; }

		public UnloadRaHead UnloadRaHead { get; set; }

		/// <summary>
		/// All drivers on the truck during the delivery (fetched when a driver begins to fill in the delivery summary)
		/// </summary>
		public IList<Driver.Driver> Drivers { get; set; } = new List<Driver.Driver>();

		/// <summary>
		/// Scanned barcodes; the lists start empty, never null, unless they are replaced.
		/// </summary>
		public IList<BarcodeInfo> OneWayEmpties { get; set; } = new List<BarcodeInfo>();

		public IList<BarcodeInfo> ChildAidBags { get; set; } = new List<BarcodeInfo>();

		public IList<QIPInfo> QIP { get; set; } = new List<QIPInfo>();

		/// <summary>
		/// From which vehicle to move from
		/// </summary>
		public long? TruckId { get; set; }

		/// <summary>
		/// To which trailer to move to
		/// </summary>
		public long? TrailerId { get; set; }

		/// <summary>
		/// DelDetailStates.56600.DelAccepting
		/// </summary>
		public string DisplayStateKey { get; set; }

		/// <summary>
		/// Declared as List rather than IList, unlike the other collections.
		/// </summary>
		public List<FreightGroup> Freight { get; set; } = new List<FreightGroup>();

		public IList<Note> StoreFeedback { get; set; } = new List<Note>();

		public IList<PromoReturn> PromoReturns { get; set; } = new List<PromoReturn>();
	}
}
