/*
 * Provides the product catalog for the current ClocKey, cached in the MonkeyCache barrel until the
 * backend's NextRefreshTime. GetAllProducts returns an unexpired cache, and otherwise fetches the
 * catalog when online. GetProductsFromRemote sets _nextRefreshTime as a side effect, so the cache
 * lifetime must be computed only after that call. GetProductBySuKey keeps its own in-memory list,
 * and logistics data is fetched directly without caching.
 */
namespace Talteto.Shared.Services
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Linq;
    using Talteto.Models.Shared.Products;
    using Talteto.Shared.Mappings;
    using Talteto.Backend.Weblog;
    using Talteto.Shared.Services.Interfaces;
    using MonkeyCache.FileStore;
    using Talteto.Shared.Services.Shared.Interfaces;

    public class ProductService : IProductService
    {
        private readonly WeblogClient _weblogClient;
        private readonly IErrorReportingService _errorReportingService;
        private readonly IConnectivityService _connectivityService;
        private readonly IContextService _contextService;
        private readonly IAnalyticsService _analyticsService;
        /// <summary>
        /// Set by each fetch that gets a response, and shared by all catalog tags because it is not
        /// stored per ClocKey.
        /// </summary>
        private DateTime _nextRefreshTime;
        private IEnumerable<Product> _products = new List<Product>();
        private string _productsContextKey;

        public ProductService(WeblogClient weblogClient, IErrorReportingService errorReportingService, IConnectivityService connectivityService, IContextService contextService, IAnalyticsService analyticsService)
        {
            _weblogClient = weblogClient;
            _errorReportingService = errorReportingService;
            _connectivityService = connectivityService;
            _contextService = contextService;
            _analyticsService = analyticsService;
        }

        public async Task<IEnumerable<Product>> GetAllProducts()
        {
            var productCatalogTag = $"product-catalog-{_contextService.ClocKey}";
            // An expired entry is removed, so the check below finds no entry and fetches again.
            if (Barrel.Current.Exists(productCatalogTag))
            {
                if (!Barrel.Current.IsExpired(productCatalogTag))
                {
                    return Barrel.Current.Get<IEnumerable<Product>>(productCatalogTag);
                }

                Barrel.Current.Empty(productCatalogTag);
            }

            if (!Barrel.Current.Exists(productCatalogTag) && _connectivityService.IsConnected)
            {
                var products = await GetProductsFromRemote();
                // The lifetime is computed after the await, using the _nextRefreshTime that the
                // fetch has just set.
                Barrel.Current.Add(productCatalogTag, products, _nextRefreshTime - DateTime.UtcNow);

                return products;
            }

            // Returned when offline with no usable cache.
            return new List<Product>();
        }

        public async Task<IEnumerable<Product>> GetAllProductsInAssortment()
        {
            var products = await this.GetAllProducts();
            // "is true" keeps only products whose flag is true, leaving out both false and null.
            return products.Where(p => p.IsAsrtsw is true).ToList();
        }

        public async Task<Product> GetProductBySuKey(string suKey)
        {
            // Filled once per context key. An empty result leaves it empty, so the next call retries. Later cache
            // refreshes do not update it.
            var contextKey = $"{_contextService.ClocKey}";
            if (!this._products.Any() || this._productsContextKey != contextKey)
            {
                this._products = await this.GetAllProducts();
                this._productsContextKey = contextKey;
            }

            // Matches SuKey with ordinal string equality and returns null when no product matches.
            return this._products.FirstOrDefault(product => product.SuKey == suKey);
        }

        public async Task RefreshProducts()
        {
            if (_connectivityService.IsConnected)
            {
                var productCatalogTag = $"product-catalog-{_contextService.ClocKey}";
                var products = await GetProductsFromRemote();
                // Overwrites the barrel entry whether or not it has expired; when offline it does
                // nothing.
                Barrel.Current.Add(productCatalogTag, products, _nextRefreshTime - DateTime.UtcNow);
            }
        }

        private async Task<IEnumerable<Product>> GetProductsFromRemote()
        {
            var resultProducts = new List<Product>();

            if (_connectivityService.IsConnected)
            {
                var productCatalog = await _weblogClient.ConnectActiveMaterial_GetActiveMaterialListAsync(null);
                if (productCatalog != null)
                {
                    // Each active shipping unit is mapped with ToProduct, in the order the backend
                    // returns them.
                    foreach (var su in productCatalog.Result.ActiveSUs)
                    {
                        var product = su.ToProduct();
                        resultProducts.Add(product);
                    }

                    // Without a NextRefreshTime, the catalog expires one day ahead of the local
                    // clock.
                    _nextRefreshTime = productCatalog.Result.NextRefreshTime.HasValue ? productCatalog.Result.NextRefreshTime.Value : System.DateTime.Now.AddDays(1);
                }
            }

            return resultProducts;
        }

        public async Task<IEnumerable<ProductLogistics>> GetProductLogisticsBySuKey(string suKey)
        {
            // Each logistics entry gets the shipping unit's SuUOMKey and CustOrdGrpKey copied onto
            // it. Online calls return a list, which may be empty, while offline calls return null,
            // so callers must handle both.
            var result = new List<ProductLogistics>();

            if (_connectivityService.IsConnected)
            {
                var productBySuKey =
                    await _weblogClient.ConnectProduct_GetProductBySuKeyAsync(suKey, null, 14);

                foreach (var activeSuLogisticsInfo in productBySuKey.Result.ActiveSULogisticsInfos)
                {
                    var p = activeSuLogisticsInfo.ToProductLogistics();
                    p.suUOMKey = productBySuKey.Result.ActiveShippingUnit.SuUOMKey;
                    p.CustOrdGrpKey = productBySuKey.Result.ActiveShippingUnit.CustOrdGrpKey;

                    result.Add(p);
                }

                return result;
            }

            return null;
        }
    }
}
