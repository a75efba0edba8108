/*
 * Keyed location record extending SyncModel, with an Address, an optional sequence number and an
 * IsTransferred flag; its coordinates are strings, unlike the nullable doubles in DistBusp.
 */
using Talteto.Models.Driver.Abstract;

namespace Talteto.Models.Driver
{
    public class DC : SyncModel
    {
        public string DCKey { get; set; }

        public string LongDescr { get; set; }

        public Address Address { get; set; }

        public string GeoPosLatitude { get; set; }

        public string GeoPosLongitude { get; set; }

        public int? Seq { get; set; }

        public bool IsTransferred { get; set; }
    }
}
