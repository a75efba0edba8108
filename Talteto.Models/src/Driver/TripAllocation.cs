/*
 * A trip key together with the device and app details that accompany it.
 */
namespace Talteto.Models.Driver
{
    public class TripAllocation
    {
        public string DistTripKey { get; set; }
        public DeviceInfo DeviceInfo { get; set; }
        public AppInfo AppInfo { get; set; }
    }
}
