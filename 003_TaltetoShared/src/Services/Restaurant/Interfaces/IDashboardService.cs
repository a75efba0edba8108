using System;
using System.Threading.Tasks;

namespace Talteto.Shared.Services.Restaurant.Interfaces
{
    public interface IDashboardService
    {
        /// <summary>
        /// Takes no date and returns a named tuple of start and end TimeSpans.
        /// </summary>
        Task<(TimeSpan startTime, TimeSpan endTime)> GetEventsListByDate();
    }
}
