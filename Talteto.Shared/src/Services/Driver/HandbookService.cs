/*
 * Fetches the driver handbook as static content from the weblog backend using the fixed identifier
 * "DRIVERHANDBOOK" and maps the first blob of the first content item. It returns null when offline
 * or when the reply has no items or no blobs.
 */
using System;
using System.Threading.Tasks;
using Talteto.Models.Shared.StaticContent;
using Talteto.Shared.Mappings;
using Talteto.Shared.Services.Driver.Interfaces;
using Talteto.Shared.Services.Interfaces;

namespace Talteto.Shared.Services.Driver
{
    public class HandbookService : IHandbookService
    {
        private readonly IConnectivityService _connectivityService;
        private readonly Talteto.Backend.Weblog.WeblogClient _weblogClient;

        public HandbookService(Talteto.Backend.Weblog.WeblogClient weblogClient, IConnectivityService connectivityService)
        {
            _connectivityService = connectivityService;
            _weblogClient = weblogClient;
        }

        public async Task<StaticContentItemBlob> GetDriverHandbook()
        {
            if (_connectivityService.IsConnected)
            {
                var result = await _weblogClient.ConnectStaticContent_GetStaticContentAsync("DRIVERHANDBOOK");
                // The checks run in order so that indexing [0] is reached only when both lists
                // have at least one element.
                if (result != null && result.Result.Count > 0 && result.Result[0].ListBlob.Count > 0)
                {
                    return result.Result[0].ListBlob[0].ToStaticContentItemBlob();
                }
            }

            return null;
        }
    }
}
