/*
 * Location record with an id, key, type key, description, nullable double coordinates, a DistBc
 * and an Address.
 */
namespace Talteto.Models.Driver
{
    public class DistBusp
    {
        public long? DistBuspId { get; set; }

        public string DistBuspKey { get; set; }

        public string LongDescr { get; set; }

        public string DistBuspTypeKey { get; set; }

        public double? GeoPosLatitude { get; set; }

        public double? GeoPosLongitude { get; set; }

        public DistBc DistBc { get; set; }

        public Address Address { get; set; }
    }
}
