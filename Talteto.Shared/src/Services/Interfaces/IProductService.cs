/*
 * Declares async product access: all products, those in the assortment, one product by suKey, its
 * logistics records by suKey, and a refresh call returning a plain Task.
 */
using Talteto.Models.Shared.Products;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Talteto.Shared.Services.Interfaces
{
    public interface IProductService
    {
        Task<IEnumerable<Product>> GetAllProducts();

        Task<IEnumerable<Product>> GetAllProductsInAssortment();

        Task<Product> GetProductBySuKey(string suKey);

        Task RefreshProducts();

        Task<IEnumerable<ProductLogistics>> GetProductLogisticsBySuKey(string suKey);
    }
}
