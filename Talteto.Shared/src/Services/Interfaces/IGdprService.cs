/*
 * Declares async reading of the GDPR acceptance state and acceptance of a statement by deploy and
 * release key.
 */
using Talteto.Models.Shared;
using System.Threading.Tasks;

namespace Talteto.Shared.Services.Interfaces
{
    public interface IGdprService
    {
        Task<GdprStatement> GetGdprAcceptanceState();

        Task<bool> AcceptGdprStatement(string deployKey, string releaseKey);
    }
}
