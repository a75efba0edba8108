/*
 * Reads customer order templates from the weblog API and copies a template's lines into the
 * basket, mapping API results with ToOrderTemplate. Every call is skipped when offline, and each
 * method has its own fallback: GetTemplateDetail returns null, GetTemplates an empty list and
 * AddTemplateToShoppingCart a new, empty OrderTemplate.
 */
using Talteto.Backend.Weblog;
using Talteto.Models.Restaurant.OrderTemplates;
using Talteto.Shared.Mappings;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Services.Restaurant.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Talteto.Shared.Services.Restaurant
{
    public class OrderTemplateService : IOrderTemplateService
    {
        private readonly WeblogClient _weblogClient;
        private readonly IConnectivityService _connectivityService;

        public OrderTemplateService(WeblogClient weblogClient,
            IConnectivityService connectivityService)
        {
            _weblogClient = weblogClient;
            _connectivityService = connectivityService;
        }

        public async Task<OrderTemplate> GetTemplateDetail(int id)
        {
            if (_connectivityService.IsConnected)
            {
                var result = await _weblogClient.ConnectCustOrdTempl_GetCustOrdTemplAsync(id);
                // A null response gives null, the same as being offline.
                if (result != null && result != null)
                {
                    return result.Result.ToOrderTemplate();
                }
            }

            return null;
        }

        public async Task<IList<OrderTemplate>> GetTemplates()
        {
            var result = new List<OrderTemplate>();

            if (_connectivityService.IsConnected)
            {
                var resultApi = await _weblogClient.ConnectCustOrdTempl_GetCustOrdTemplHeaderListAsync();
                if (resultApi != null && resultApi.Result != null)
                {
                    // Templates are mapped in the order the API returns them. A null response or
                    // null result leaves the list empty.
                    foreach (var item in resultApi.Result.CustOrdTemplates)
                    {
                        result.Add(item.ToOrderTemplate());
                    }
                }
            }

            return result;
        }

        public async Task<OrderTemplate> AddTemplateToShoppingCart(int copyKey)
        {
            var result = new OrderTemplate();

            if (_connectivityService.IsConnected)
            {
                // The copyKey is passed to the basket copy call, and the result it returns is
                // mapped and handed back. A null response or result keeps the empty template.
                var resultApi = await _weblogClient.ConnectBasketOrdLine_CopyLinesFromCustTemplateToBasketLinesAsync(copyKey);
                if (resultApi != null && resultApi.Result != null)
                {
                    result = resultApi.Result.ToOrderTemplate();
                }
            }

            return result;
        }
    }
}
