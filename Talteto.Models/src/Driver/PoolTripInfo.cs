/*
 * A DistTrip plus whether it can be assigned and an AssignableInfo value.
 */
using Talteto.Models.Enums;

namespace Talteto.Models.Driver
{
    public class PoolTripInfo
    {
        public bool Assignable { get; set; }
        public AssignableInfo AssignableInfoKey { get; set; }
        public DistTrip DistTrip { get; set; }
    }
}
