/*
 * Declares async lookup data: one value by section, subtype and key, all values for a section and
 * subtype, or the whole set grouped by string key, with a force flag defaulting to false.
 */
using Talteto.Models.Shared.Masterdata;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Talteto.Shared.Services.Interfaces
{
    public interface ILookupService
    {
        Task<string> GetValueForKey(string sectionKey, string subType, string key);

        Task<Dictionary<string, string>> GetValuesForKey(string sectionKey, string subType);

        Task<IDictionary<string, IEnumerable<LookupEntry>>> GetLookupData(bool force = false);
    }
}
