/*
 * Declares an async start of clearing images older than a number of days.
 */
using System.Threading.Tasks;

namespace Talteto.Shared.Services.Shared.Interfaces
{
    public interface IOldImageClearingService
    {
        Task StartClearingImagesOlderThan(int days);
    }
}
