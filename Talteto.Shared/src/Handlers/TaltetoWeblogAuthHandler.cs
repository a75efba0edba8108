/*
 * Prepares every request with a bearer token, the Base64 JSON context header built from the cached
 * current context with a refreshed locale, and the optional subscription key, then sends a clone.
 * A 401 leads to one serialized token refresh, first silent and then not, followed by one resend
 * carrying the new token. Its static flag and semaphore belong to this class alone, so its
 * refreshes do not wait on the transport handler's.
 */
using Talteto.Models.Shared.Contexts;
using Talteto.Shared.Extensions;
using Talteto.Shared.Interfaces;
using Talteto.Shared.Services.Interfaces;
using MonkeyCache.FileStore;
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Talteto.Shared.Handlers
{
    /// <summary>
    /// Same flow as the transport handler, but it uses Settings.ContextToken and the Talteto
    /// service resource and client id.
    /// </summary>
    public class TaltetoWeblogAuthHandler : DelegatingHandler
    {
        /// <summary>
        /// This flag is static, so while any instance is refreshing, other 401 responses are
        /// returned as they are rather than waiting.
        /// </summary>
        private static bool _isReauthenticating;
        private readonly ITaltetoEnvironment _environment;
        private readonly IErrorReportingService _errorReportingService;
        private readonly IAuthenticator _authenticator;

        public TaltetoWeblogAuthHandler(ITaltetoEnvironment environment, IErrorReportingService errorReportingService, IAuthenticator authenticator)
        {
            _environment = environment;
            _errorReportingService = errorReportingService;
            _authenticator = authenticator;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // This captured ContextToken is compared after the semaphore wait to detect a refresh
            // made by another request.
            var authToken = Settings.ContextToken;
            request.Headers.Remove("Authorization");
            request.Headers.Add("Authorization", "Bearer " + authToken);

            ContextGroup currentContext = null;

            var contextKey = "current-context";

            // When the barrel has no entry under this key, the request goes out without a
            // TaltetoContext header.
            if(Barrel.Current.Exists(contextKey))
            {
                currentContext = Barrel.Current.Get<ContextGroup>(contextKey);
            }

            if(currentContext != null)
            {
                // Settings.CurrentCulture must be a name that CultureInfo accepts; for example,
                // fr-FR gives the Locale fr-FR.
                var cultureInfo = new CultureInfo(Settings.CurrentCulture);
                currentContext.ContextData.Locale = cultureInfo.Name;

                if(currentContext.ContextData.Locale.ToLowerInvariant() == "en")
                {
                    currentContext.ContextData.Locale = "en-US";  // Backend treats anything but this as British
                }

                // The context is turned into JSON, then UTF-8 bytes, then Base64 text, so it can
                // travel as a single header value.
                var currentSerialized = JsonConvert.SerializeObject(currentContext);
                var currentEncoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(currentSerialized));

                request.Headers.Remove("TaltetoContext");
                request.Headers.Add("TaltetoContext", currentEncoded);
            }

            if (!string.IsNullOrEmpty(_environment.OcpApimSubscriptionKey))
            {
                request.Headers.Remove("Ocp-Apim-Subscription-Key");
                request.Headers.Add("Ocp-Apim-Subscription-Key", _environment.OcpApimSubscriptionKey);
            }

            // Only this clone reaches the inner handler, so the original can still be cloned for a
            // resend.
            var requestClone = await request.CloneHttpRequestMessageAsync();
            HttpResponseMessage response = await base.SendAsync(requestClone, cancellationToken);
            
            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                // If we're already reauthenticating, just quit
                // so we don't create an enless loop
                if(_isReauthenticating)
                {
                    return response;
                }

                // Waits for the single permit, so concurrent 401 responses are handled one after
                // another.
                await Semaphore.WaitAsync();

                // A changed ContextToken means a refresh already happened while this request
                // waited, so the request is resent with that token and no new authentication runs.
                if (authToken != Settings.ContextToken)
                {
                    Semaphore.Release();
                    return await ResendRequest(request, cancellationToken);
                }

                _isReauthenticating = true;
                var gotNewToken = false;

                try
                {
                    // The call passes the Talteto resource id and ClientId, with the silent flag
                    // set.
                    var tokenResult = await _authenticator.Authenticate(
                        _environment.Authority,
                        _environment.TaltetoServiceResourceId,
                        _environment.ClientId,
                        _environment.ReturnUri,
                        true);

                    // A null result becomes an empty ContextToken, which gotNewToken treats as a
                    // failure.
                    Settings.ContextToken = tokenResult == null ? "" : tokenResult.AccessToken;
                    gotNewToken = !string.IsNullOrEmpty(Settings.ContextToken);

                    // If we still don't have a token, try a standard auth
                    // without the silent flag
                    if (!gotNewToken)
                    {
                        tokenResult = await _authenticator.Authenticate(
                            _environment.Authority,
                            _environment.TaltetoServiceResourceId,
                            _environment.ClientId,
                            _environment.ReturnUri,
                            false);
                        Settings.ContextToken = tokenResult == null ? "" : tokenResult.AccessToken;
                        gotNewToken = !string.IsNullOrEmpty(Settings.ContextToken);
                    }
                }
                catch (Exception ex)
                {
                    // An exception is reported and not rethrown, and gotNewToken is still false at
                    // this point, so the original 401 response is returned.
                    _errorReportingService.ReportError(ex);
                }
                finally
                {
                    // Clearing the flag and releasing the permit in finally keeps later 401
                    // responses from being blocked after a failure.
                    _isReauthenticating = false;
                    Semaphore.Release();
                }
            
                // A URI containing /.auth/me is never resent; its caller receives the original
                // 401.
                if(gotNewToken && !request.RequestUri.OriginalString.Contains("/.auth/me"))
                {
                    return await ResendRequest(request, cancellationToken);
                }
            }
            
            return response;
        }

        /// <summary>
        /// Sends a fresh clone with the current ContextToken through the inner handler; a second
        /// 401 is returned without another refresh.
        /// </summary>
        async Task<HttpResponseMessage> ResendRequest(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var requestClone = await request.CloneHttpRequestMessageAsync();
            requestClone.Headers.Remove("Authorization");
            requestClone.Headers.Add("Authorization", "Bearer " + Settings.ContextToken);
            return await base.SendAsync(requestClone, cancellationToken);
        }

        /// <summary>
        /// A single permit shared by all instances of this class, separate from the transport
        /// handler's semaphore.
        /// </summary>
        private static readonly SemaphoreSlim Semaphore = new SemaphoreSlim(1);
    }
}
