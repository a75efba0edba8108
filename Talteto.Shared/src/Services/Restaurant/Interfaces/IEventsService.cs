/*
 * Declares business events fetched for a date range and local events that can be saved, read and
 * deleted by id, plus settable string dictionaries for categories, clusters and repeat date units.
 */
using Talteto.Models.Restaurant.Events;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Talteto.Shared.Services.Restaurant.Interfaces
{
    public interface IEventsService
    {
        Dictionary<string, string> LocalEventCategories { get; set; }
        Dictionary<string, string> LocalEventClusters { get; set; }
        Dictionary<string, string> RepeatDateUnits { get; set; }

        Task<IEnumerable<BusinessEvent>> GetBusinessEvents(DateTime startDate, DateTime endDate, bool force = false);
        /// <summary>
        /// The edit flag defaults to false, so one method covers both adding and editing a local
        /// event.
        /// </summary>
        Task<bool> AddEditLocalEvent(LocalEventView localEvent, bool edit = false);
        Task<LocalEventView> GetLocalEvent(int eventId);
        Task DeleteLocalEvent(int? localEventId);

    }
}
