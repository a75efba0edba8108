/*
 * Retrieves the list of documents from the Weblog backend's static content endpoint by requesting
 * the "DOC" type and mapping each entry to a StaticContentItem. GetAllDocuments just forwards to
 * the protected remote fetch. Nothing is cached, so every call goes to the backend when online,
 * while being offline or getting a null response yields an empty list.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Talteto.Backend.Weblog;
using Talteto.Models.Shared.StaticContent;
using Talteto.Shared.Mappings;
using Talteto.Shared.Services.Restaurant.Interfaces;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Services.Shared.Interfaces;
using MonkeyCache.FileStore;

namespace Talteto.Shared.Services
{
    public class DocumentService : IDocumentService
    {
        private readonly WeblogClient _weblogClient;
        private readonly Talteto.Shared.Services.Interfaces.IErrorReportingService _errorReportingService;
        private readonly IConnectivityService _connectivityService;
        private readonly IContextService _contextService;
        private readonly IAnalyticsService _analyticsService;


        public DocumentService(WeblogClient weblogClient, Talteto.Shared.Services.Interfaces.IErrorReportingService errorReportingService, IConnectivityService connectivityService, IContextService contextService, IAnalyticsService analyticsService)
        {
            _weblogClient = weblogClient;
            _errorReportingService = errorReportingService;
            _connectivityService = connectivityService;
            _contextService = contextService;
            _analyticsService = analyticsService;
        }

        public async Task<List<StaticContentItem>> GetAllDocuments()
        {
            return await GetDocumentsFromRemote();
        }


        /// <summary>
        /// Each call builds a new list, and the items keep the order in which the service returns
        /// them.
        /// </summary>
        protected async Task<List<StaticContentItem>> GetDocumentsFromRemote()
        {
            var resultDocs = new List<StaticContentItem>();
            if (_connectivityService.IsConnected)
            {
                // The "DOC" argument limits the request to that static content type; no other
                // content types are loaded here.
                var serviceResponse = await _weblogClient.ConnectStaticContent_GetStaticContentAsync("DOC");
                if (serviceResponse != null)
                {
                    foreach (var item in serviceResponse.Result)
                    {
                        var resultItem = item.ToStaticContentItem();
                        resultDocs.Add(resultItem);
                    }
                }
            }

            return resultDocs;
        }

    }
}
