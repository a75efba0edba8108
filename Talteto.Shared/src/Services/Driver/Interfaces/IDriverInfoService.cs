/*
 * Returns driver info synchronously, or refreshes it asynchronously and yields the new DriverInfo.
 */
using Talteto.Models.Driver;
using System.Threading.Tasks;

namespace Talteto.Shared.Services.Driver.Interfaces
{
    public interface IDriverInfoService
    {
        DriverInfo GetDriverInfo();

        Task<DriverInfo> RefreshDriverInfo();
    }
}
