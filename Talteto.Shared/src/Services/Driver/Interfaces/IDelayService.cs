/*
 * Gets, sets, clears and asynchronously refreshes delay master data. Creating, updating and
 * deleting a trip delay event each return a bool synchronously from a DelayRequest, while listing
 * a trip's events is async.
 */
using Talteto.Models.Driver;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Talteto.Shared.Services.Driver.Interfaces
{
    public interface IDelayService
    {
        DelayMasterData GetDelayMasterData();

        void SetDelayMasterData(DelayMasterData delayMasterData);

        Task<DelayMasterData> UpdateDelayMasterData();

        void ClearDelayMasterData();

        bool CreateTripDelayEvent(DelayRequest request);

        bool UpdateTripDelayEvent(DelayRequest request);

        bool DeleteTripDelayEvent(DelayRequest request);

        Task<IList<TripDelayEventWrapper>> GetTripDelayEvents(string distTripKey);
    }
}
