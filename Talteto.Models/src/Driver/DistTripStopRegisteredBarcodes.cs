/*
 * Barcodes registered at a stop, kept in two ScannedItem lists that both start empty.
 */
using Talteto.Models.Driver.Abstract;
using System.Collections.Generic;

namespace Talteto.Models.Driver
{
    public class DistTripStopRegisteredBarcodes
    {
        public IList<ScannedItem> OneWayEmptys { get; set; } = new List<ScannedItem>();

        public IList<ScannedItem> ChildAidBags { get; set; } = new List<ScannedItem>();
    }
}
