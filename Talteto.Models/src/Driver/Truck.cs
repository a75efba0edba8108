/*
 * Truck record of keys, descriptions, plate and ids, with one value derived from AKey.
 */
using System.Linq;

namespace Talteto.Models.Driver
{
    public class Truck
    {
        public string DcKey { get; set; }
        public string LdeKey { get; set; }
        public long? DistId { get; set; }
        public string AKey { get; set; }
        public string LongDescr { get; set; }
        public string ShortDescr { get; set; }
        public string LicensePlate { get; set; }
        public long? DistTrailerId { get; set; }
        public long? ForwarderDistBuspId { get; set; }

        /// <summary>
        /// Text after AKey's last dot: A.B.C gives C, and a key without dots comes back whole.
        /// </summary>
        public string XKey => AKey.Split('.').Last();
    }
}
