/*
 * Lists, creates and removes customer return requests through the weblog API, always with the
 * ChildAid request type. Each public method works only online and on HTTP status 200; it then
 * returns the request list from the response, mapped by ParseResult. Otherwise it returns null, so
 * callers must tell null apart from an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Talteto.Models.Restaurant.Returns;
using Talteto.Shared.Mappings;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Services.Restaurant.Interfaces;
using MonkeyCache.FileStore;
using Talteto.Backend.Weblog;
using Talteto.Shared.Services.Shared.Interfaces;
using Xamarin.Forms;

namespace Talteto.Shared.Services.Restaurant
{
    public class CustomerReturnService : ICustomerReturnService
    {
        private readonly WeblogClient _weblogClient;
        private readonly IErrorReportingService _errorReportingService;
        private readonly IConnectivityService _connectivityService;
        private readonly IContextService _contextService;
        private readonly IAnalyticsService _analyticsService;

        public CustomerReturnService(WeblogClient weblogClient,
            IErrorReportingService errorReportingService,
            IConnectivityService connectivityService,
            IContextService contextService,
            IAnalyticsService analyticsService)
        {
            _weblogClient = weblogClient;
            _errorReportingService = errorReportingService;
            _connectivityService = connectivityService;
            _contextService = contextService;
            _analyticsService = analyticsService;
        }

        public async Task<List<CustomerReturn>> GetAllCustomerReturns()
        {
            if (_connectivityService.IsConnected)
            {
                var result = await _weblogClient
                    .CustomerReturnRequest_ConnectListCustReturnRequestAsync("ACTUAL", CustomerReturnReqType.ChildAid);

                if (IsSuccessRequest(result.StatusCode))
                {
                    return ParseResult(result.Result);
                }
            }

            return null;
        }

        /// <summary>
        /// Deletes the request with the given id. The response carries a request list, which is
        /// returned mapped instead of being fetched again.
        /// </summary>
        public async Task<List<CustomerReturn>> RemoveCustomerReturn(long id)
        {
            if (_connectivityService.IsConnected)
            {
                var result = await _weblogClient
                    .CustomerReturnRequest_ConnectDeleteCustReturnRequestAsync(id, CustomerReturnReqType.ChildAid);

                if (IsSuccessRequest(result.StatusCode))
                {
                    return ParseResult(result.Result);
                }
            }

            return null;
        }

        /// <summary>
        /// Creates return requests with manual input type for the given barcodes, which are copied
        /// into an ObservableCollection for the request model. On success the mapped list from the
        /// response is returned.
        /// </summary>
        public async Task<List<CustomerReturn>> CreateCustomerReturns(IEnumerable<string> barcodes)
        {
            if (_connectivityService.IsConnected)
            {
                var creationModel = new RetrunRequestCreationModel
                {
                    Barcodes = new System.Collections.ObjectModel.ObservableCollection<string>(barcodes),
                    CustRetReqType = CustomerReturnReqType.ChildAid,
                    InputType = CustomerReturnInputType.Manual
                };

                var result = await _weblogClient
                .CustomerReturnRequest_ConnectCreateCustReturnRequestAsync(creationModel);

                if (IsSuccessRequest(result.StatusCode))
                {
                    return ParseResult(result.Result);
                }
            }

            return null;
        }

        /// <summary>
        /// Maps each entry of CustReturnRequests to a CustomerReturn, keeping the order the API
        /// returned.
        /// </summary>
        private List<CustomerReturn> ParseResult(ReturnRequestDetailsWrapper wrapper)
        {
            return wrapper.CustReturnRequests.Select(item => item.ToCustomerReturn()).ToList();
        }

        /// <summary>
        /// Only 200 counts as success; any other code, including other 2xx codes, makes the caller
        /// return null.
        /// </summary>
        private bool IsSuccessRequest(int code)
        {
            return code == 200;
        }
    }
}
