/*
 * Trailer record with a key, license plate, type and nullable maximum cubic volume, units and
 * weight; DistTruck has the same shape.
 */
namespace Talteto.Models.Driver
{
    public class DistTrailer
    {
        public long? DistTrailerId { get; set; }

        public string DistTrailerKey { get; set; }

        public string LicensePlate { get; set; }

        public string DistTrailerType { get; set; }

        public double? MaxCubic { get; set; }

        public double? MaxUnits { get; set; }

        public double? MaxWeight { get; set; }
    }
}
