using Talteto.Models.Restaurant.OrderTemplates;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Talteto.Shared.Services.Restaurant.Interfaces
{
    /// <summary>
    /// AddTemplateToShoppingCart takes an int named copyKey, separate from the id parameter of
    /// GetTemplateDetail, and returns the template.
    /// </summary>
    public interface IOrderTemplateService
    {
        /// <summary>
        /// Get Template details
        /// </summary>
        /// <param name="id"></param>
        /// <returns>Template detail</returns>
        Task<OrderTemplate> GetTemplateDetail(int id);

        /// <summary>
        /// Get All the existing order Templates
        /// </summary>
        /// <returns>List of template objects</returns>
        Task<IList<OrderTemplate>> GetTemplates();

        /// <summary>
        /// Adds the template to the shopping cart
        /// </summary>
        /// <returns>Template detail</returns>
        Task<OrderTemplate> AddTemplateToShoppingCart(int copyKey);
    }
}
