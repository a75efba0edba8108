/*
 * Describes one check-and-swipe line: its SU product, the ordered, delivered, invoiced and summed
 * quantities, and the Sscc, Lot and Bbd values with pallet and distribution ids.
 */
using Talteto.Models.Enums;
using Talteto.Models.Restaurant.Orders;
using Newtonsoft.Json;
using System;

namespace Talteto.Models.Restaurant.Deliveries
{
    public class CheckAndSwipeLine
    {
        public string CNSId { get; set; }

        public string CNSLineState { get; set; }

        public SU Su { get; set; }

        public int? CntPosition { get; set; }

        public double? SumQty { get; set; }

        public bool? MultipleSscc { get; set; }

        public long? DistDeliLineId { get; set; }

        public long? DistDeliId { get; set; }

        public double? DeliveryQuantity { get; set; }

        public double? OrderQuantity { get; set; }

        public double? InvoicedQuantity { get; set; }

        public string Sscc { get; set; }

        public string SsccDistTempGrpKey { get; set; }

        public int? ShowInSeq { get; set; }

        public DateTime? Bbd { get; set; }

        public string Lot { get; set; }

        public bool? QtyCanBeAdjusted { get; set; }

        /// <summary>
        /// Unlike most members here, this is not nullable, so it reads 0 when no value is set;
        /// MultipleSsccTotal behaves the same way.
        /// </summary>
        public int MultipleSsccIndex { get; set; }

        public int MultipleSsccTotal { get; set; }


        public long? PalletLineId { get; set; }
    }
}
