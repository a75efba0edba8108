using Talteto.Models.Driver;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Talteto.Shared.Services.Driver.Interfaces
{
    /// <summary>
    /// Reading the collected return types is synchronous. Counting from an image and refreshing the
    /// types both return Task and must be awaited.
    /// </summary>
    public interface IDriverEmptiesService
    {
        /// <summary>
        /// Retrieves the counted returns stack amounts
        /// </summary>
        /// <param name="imageData">The image data</param>
        /// <returns>The counted returns</returns>
        Task<DriverCountedEmpty> GetEmptyReturnsCounts(DriverEmptyImageData imageData);

        /// <summary>
        /// Retrieves the collected returns types.
        /// </summary>
        IList<DistRa> GetCollectedEmptyReturnsTypes();

        /// <summary>
        /// Updates the collected returns types from the server.
        /// </summary>
        Task<bool> UpdateEmptyReturnTypes();

        /// <summary>
        /// Removes the collected empty returns types from the local store.
        /// </summary>
        void ClearEmptyReturnTypes();
    }
}
