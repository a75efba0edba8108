/*
 * Declares async news items grouped by date, either for a date range with a sort order defaulting
 * to AssignBeginDate or with no range, plus marking one item read, all items read, or one item
 * acknowledged.
 */
using Talteto.Models.Enums;
using Talteto.Models.Shared.StaticContent;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Talteto.Shared.Services.Restaurant.Interfaces
{
    public interface INewsStreamService
    {
        Task<Dictionary<DateTime, List<StaticContentItem>>> GetAllNewsItems(DateTime startDateTime, DateTime endDateTime, NewsStreamSort sort = NewsStreamSort.AssignBeginDate, bool force = false);

        Task<Dictionary<DateTime, List<StaticContentItem>>> GetAllNewsItems(bool force = false);

        Task<bool> MarkMessageAsRead(StaticContentItem item);

        Task<bool> MarkAllMessagesAsRead();

        Task<bool> MarkMessageAsAcknowledged(StaticContentItem item);
    }
}
