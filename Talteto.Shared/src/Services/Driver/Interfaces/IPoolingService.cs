/*
 * Declares async access to a remote trip pool: list its DCs, list trips optionally filtered by DC
 * key, read trip info, and assign a trip.
 */
using Talteto.Models.Driver;
using System.Collections.Generic;
using System.Threading.Tasks;


namespace Talteto.Shared.Services.Driver.Interfaces
{
    public interface IPoolingService
    {
        Task<bool> AssignTrip(string key);
        Task<List<DistTrip>> GetTripPoolFromRemote(string dckey = null);
        Task<List<DC>> GetTripPoolDCsFromRemote();
        Task<PoolTripInfo> GetTripInfo(string distTripKey);
    }
}
