using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Talteto.Shared.Services.Interfaces;

namespace Talteto.Shared.Handlers
{
    // https://www.pluralsight.com/guides/microsoft-net/handling-errors-and-retries-with-the-httpclient-class
    public class RetryHandler : DelegatingHandler
    {
        private readonly IErrorReportingService _errorReportingService;
        /// <summary>
        /// Total attempts, counting the first one.
        /// </summary>
        private const int MaxRetries = 3;

        public RetryHandler(
            HttpMessageHandler innerHandler,
            IErrorReportingService errorReportingService)
            : base (innerHandler)
        {
            _errorReportingService = errorReportingService;
        }

        /// <summary>
        /// Returns the first success. Otherwise it returns the last failing response, or rethrows
        /// the last exception if every attempt threw.
        /// </summary>
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            HttpResponseMessage response = null;

            for (int tryCount = 0; tryCount < MaxRetries; tryCount++)
            {
                try
                {
                    response = await base.SendAsync(request, cancellationToken);
                    if (response.IsSuccessStatusCode)
                    {
                        return response;
                    }
                }
                // do nothing and try again if possible
                catch (Exception ex)
                {
                    // Cancellation is rethrown at once; other exceptions are reported and the loop
                    // moves on to the next attempt.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        throw;
                    }
                    _errorReportingService.ReportError(ex);
                    if (response == null && tryCount == MaxRetries - 1)
                    {
                        throw;
                    }
                }
            }

            return response;
        }
    }
}
