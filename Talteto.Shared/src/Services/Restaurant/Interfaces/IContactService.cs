/*
 * Declares one async call returning TaltetoLocation contact entries, with force defaulting to
 * false.
 */
using Talteto.Models.Shared;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Talteto.Shared.Services.Restaurant.Interfaces
{
    public interface IContactService
    {
        Task<IEnumerable<TaltetoLocation>> GetContactInformation(bool force = false);
    }
}
