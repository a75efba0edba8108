/*
 * Adds a bearer token, an optional Base64-encoded JSON context header and an optional subscription
 * key to each outgoing request, then sends a clone of it. On a 401, callers queue on a static
 * semaphore shared by every handler instance, so only one of them reauthenticates through
 * IAuthenticator and stores the new token in Settings.ContextToken. A caller that finds the token
 * already changed since it sent its request just resends the request. Any resend clones the
 * original request and rewrites Authorization with the current token. Authentication failures are
 * reported and swallowed, so the original 401 is returned.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Talteto.Models;
using Talteto.Models.Shared.Contexts;
using Talteto.Shared.Extensions;
using Talteto.Shared.Interfaces;
using Talteto.Shared.Services.Interfaces;
using MonkeyCache.FileStore;
using Newtonsoft.Json;

namespace Talteto.Shared.Handlers
{
    public class TaltetoContextAuthHandler : DelegatingHandler
    {
        /// <summary>
        /// Static, so it is shared by all instances; while it is true, further 401 responses are
        /// returned as they are instead of waiting on the semaphore.
        /// </summary>
        private static bool _isReauthenticating;
        //The semaphore is here to restrict making new requests when reauthenticating.
        private static readonly SemaphoreSlim Semaphore = new SemaphoreSlim(1);

        private readonly ITaltetoEnvironment _environment;
        private readonly IErrorReportingService _errorReportingService;
        private readonly IAuthenticator _authenticator;

        public TaltetoContextAuthHandler(ITaltetoEnvironment environment, IErrorReportingService errorReportingService, IAuthenticator authenticator)
        {
            _environment = environment;
            _errorReportingService = errorReportingService;
            _authenticator = authenticator;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // Captured before sending so it can later be compared with Settings.ContextToken to
            // see whether another caller refreshed the token in the meantime.
            var authToken = Settings.ContextToken;
            // Remove comes before Add because Add appends a value rather than replacing it, and
            // the same request may pass through here again.
            request.Headers.Remove("Authorization");
            request.Headers.Add("Authorization", $"Bearer {authToken}");

            ContextGroup contextGroup = null;

            const string key = "current-context";
            if (Barrel.Current.Exists(key))
            {
                contextGroup = Barrel.Current.Get<ContextGroup>(key);
            }

            if (contextGroup != null)
            {
                // The locale is set from the current culture on every request; for example, the
                // setting "en-us" yields the culture name "en-US".
                var ci = new System.Globalization.CultureInfo(Settings.CurrentCulture);
                contextGroup.ContextData.Locale = ci.Name;
                var serializedTaltetoContext = JsonConvert.SerializeObject(contextGroup);
                // JSON is turned into UTF-8 bytes and then Base64 so the context travels as a
                // single header-safe string.
                var taltetoContextBytes = Convert.ToBase64String(Encoding.UTF8.GetBytes(serializedTaltetoContext));
                request.Headers.Remove("TaltetoContext");
                request.Headers.Add("TaltetoContext", taltetoContextBytes);
            }

            if (!string.IsNullOrEmpty(_environment.OcpApimSubscriptionKey))
            {
                request.Headers.Remove("Ocp-Apim-Subscription-Key");
                request.Headers.Add("Ocp-Apim-Subscription-Key", _environment.OcpApimSubscriptionKey);
            }

            // A clone is sent so the untouched original can be cloned again for a resend, because
            // a request message can't be sent twice.
            var cloneRequest = await request.CloneHttpRequestMessageAsync();
            var response = await base.SendAsync(cloneRequest, cancellationToken);
            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                //If the response is unauthorized and we're already trying to reauthenticate, return the result
                if (_isReauthenticating)
                {
                    return response;
                }

               // Only one caller at a time gets past here; the others wait until the current
               // holder releases.
               await Semaphore.WaitAsync();

               // A different token means another caller has already reauthenticated, so this
               // caller releases the semaphore and retries with the new token without
               // authenticating again.
               if (authToken != Settings.ContextToken)
               {
                   Semaphore.Release();
                   return await ResendRequestAsync(request, cancellationToken);    
               }

               _isReauthenticating = true;

               var gotNewToken = false;
               try
               {
                   var result = await _authenticator.Authenticate(_environment.Authority,
                        _environment.ContextServiceResourceId, _environment.ClientId, _environment.ReturnUri, true);

                   // A null result is stored as an empty string, which sets gotNewToken to false.
                   Settings.ContextToken = result == null ? "" : result.AccessToken;
                   gotNewToken = !string.IsNullOrEmpty(Settings.ContextToken);

                   // If the first attempt produced no token, one more identical attempt is made.
                   if (!gotNewToken)
                   {
                       result = await _authenticator.Authenticate(_environment.Authority,
                           _environment.ContextServiceResourceId, _environment.ClientId, _environment.ReturnUri, true);

                       Settings.ContextToken = result == null ? "" : result.AccessToken;

                       gotNewToken = !string.IsNullOrEmpty(Settings.ContextToken);
                   }
               }
               catch (Exception ex)
               {
                   #region ====== LOG STUFF =========
                   // An exception from either attempt leaves gotNewToken false, so the original
                   // 401 response is returned.
                   _errorReportingService.ReportError(ex);
                   #endregion ====== LOG STUFF =========

                   //Ignore any exceptions while reauthenticating, since we're already attempting to reauthenticate
               }
               finally
               {
                   // Runs even after a failure so the flag is cleared and waiting callers are not
                   // blocked.
                   _isReauthenticating = false;
                   Semaphore.Release();
               }

                //If we got a new token, resend the request. If we didn't, just return the response.
                //We don't want to reauthenticate after sending a request if this is just an authenticate request
                if (gotNewToken && !request.RequestUri.OriginalString.Contains("/.auth/me"))
                {
                    return await ResendRequestAsync(request, cancellationToken);
                }
            }
            return response;
        }

        /// <summary>
        /// Used both after this handler's own reauthentication and after noticing another caller's
        /// refresh; it always reads the latest token at send time.
        /// </summary>
        private async Task<HttpResponseMessage> ResendRequestAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
	        var cloneRequest = await request.CloneHttpRequestMessageAsync();
            cloneRequest.Headers.Remove("Authorization");
            cloneRequest.Headers.Add("Authorization", $"Bearer {Settings.ContextToken}");
            return await base.SendAsync(cloneRequest, cancellationToken);
        }
    }
}
