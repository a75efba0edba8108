/*
 * HTTP handler that asks a supplied delegate for a token on every request and sends it as a Bearer
 * Authorization header before passing the request on.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Talteto.Shared.Helpers
{
	public class AuthenticatedHttpImageClientHandler : HttpClientHandler
	{
		private readonly Func<Task<string>> _getToken;

		public AuthenticatedHttpImageClientHandler(Func<Task<string>> getToken)
		{
			if (getToken == null) throw new ArgumentNullException("getToken");

			_getToken = getToken;
		}

		protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
		{
            Task<string> tokenTask = _getToken.Invoke();
            // A delegate returning a null task yields a null token, so the header then reads just
            // "Bearer ".
            string token = tokenTask != null ? await tokenTask.ConfigureAwait(false) : null;
            request.Headers.Add("Authorization", "Bearer " + token);            

            return await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
        }
    }
}
