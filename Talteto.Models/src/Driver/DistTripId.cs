/*
 * Trip identifier used in DelayRequest, with a nullable numeric id and a key.
 */
namespace Talteto.Models.Driver
{
    public class DistTripId
    {
        public long? DistTripId1 { get; set; }
        public string DistTripKey { get; set; }
    }
}
