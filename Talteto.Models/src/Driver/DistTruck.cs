/*
 * Truck record with a key, license plate, type and nullable maximum cubic volume, units and
 * weight, matching DistTrailer's fields.
 */
namespace Talteto.Models.Driver
{
    public class DistTruck
    {
        public long? DistTruckId { get; set; }

        public string DistTruckKey { get; set; }

        public string LicensePlate { get; set; }

        public string DistTruckType { get; set; }

        public double? MaxCubic { get; set; }

        public double? MaxUnits { get; set; }

        public double? MaxWeight { get; set; }
    }
}
