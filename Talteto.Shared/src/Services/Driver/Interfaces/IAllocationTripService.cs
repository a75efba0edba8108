/*
 * Gets, sets and clears the allocated trip and the truck-trailer list synchronously. Async calls
 * allocate or unallocate a trip, refresh the list for an optional dc key, and report trips
 * allocated on other devices.
 */
using Talteto.Models.Driver;
using System.Threading.Tasks;

namespace Talteto.Shared.Services.Driver.Interfaces
{
    public interface IAllocationTripService
    {
        DistTripExeAllocate GetAllocatedTrip();

        void SetAllocatedTrip(DistTripExeAllocate trip);

        void ClearAllocatedTrip();

        Task<bool> UpdateTruckTrailerList(string dcKey = null);

        TruckTrailerList GetTruckTrailerList();

        void SetTruckTrailerList(TruckTrailerList trip);

        void ClearTruckTrailerList();

        Task<bool> UnallocateTrip();

        Task<DistTripExeAllocate> AllocateTrip(string tripKey);

        TripStop GetTripStopFromAllocation(long? stopId);

        Task<string> GetAllocatedTripsOnOtherDevices();
    }
}
