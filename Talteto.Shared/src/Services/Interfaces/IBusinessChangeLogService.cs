/*
 * Declares one async lookup that returns business changelog items for an object, given its id and
 * type.
 */
using Talteto.Models.Shared.BusinessChangelogs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Talteto.Shared.Services.Interfaces
{
    public interface IBusinessChangeLogService
    {
        Task<IEnumerable<BusinessChangelogItem>> GetBusinessChangeLog(string objectId, string objectType);
    }
}
