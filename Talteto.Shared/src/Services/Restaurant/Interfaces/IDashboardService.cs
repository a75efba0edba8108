using System;
using System.Threading.Tasks;

namespace Talteto.Shared.Services.Restaurant.Interfaces
{
    public interface IDashboardService
    {
        /// <summary>
        /// Takes no date and returns the TimeSpans until the next delivery and the next order deadline.
        /// </summary>
        Task<(TimeSpan deliveryTime, TimeSpan orderTime)> GetEventsListByDate();
    }
}
