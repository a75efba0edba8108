/*
 * Asynchronously supplies the driver handbook as a static content blob item.
 */
using Talteto.Models.Shared.StaticContent;
using System.Threading.Tasks;

namespace Talteto.Shared.Services.Driver.Interfaces
{
    public interface IHandbookService
    {
        Task<StaticContentItemBlob> GetDriverHandbook();
    }
}
