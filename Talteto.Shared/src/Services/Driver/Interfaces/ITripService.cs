using Talteto.Models.Driver;
using System;
using System.Threading.Tasks;


namespace Talteto.Shared.Services.Driver.Interfaces
{
    public interface ITripService
    {
        Task<DistTripPlan> GetTripPlan(DateTime tripDate);

        /// <summary>
        /// Gets the amount of trips per day between the two given dates
        /// </summary>
        /// <param name="startDate">The date from which the data should be fetched</param>
        /// <param name="endDate">The date till which the data should be fetched</param>
        /// <returns></returns>
        Task<DistTripPlanOverview> GetAmountOfTripPerDays(DateTime startDate, DateTime endDate);

        Task<bool> Unassign(string key);

        /// <summary>
        /// The Post methods return void, not Task, so callers cannot await them or see whether they
        /// succeeded.
        /// </summary>
        void PostTripResult(bool isStartDc);

        void PostTripStopResult(long? stopId);

        void PostTripStopNoteImages(long? stopId, string driverTaskKey);

        void PostTripNoteImages();
    }
}
