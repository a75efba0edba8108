/*
 * A delegating handler that adds three things to every outgoing request: a bearer token from
 * Settings.AuthToken, a Base64 JSON copy of the cached current context with its locale taken from
 * Settings.CurrentCulture, and the subscription key when the environment has one. It sends a clone
 * of the request. On a 401 it takes a shared semaphore, refreshes the token through the
 * authenticator, first with the silent flag and then without it, and resends a new clone carrying
 * the new token. The static flag and semaphore are shared by all instances of this handler.
 */
using Talteto.Shared.Interfaces;
using Talteto.Shared.Services.Interfaces;
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using MonkeyCache.FileStore;
using Talteto.Models.Shared.Contexts;
using Talteto.Shared.Extensions;
using System.Globalization;

namespace Talteto.Shared.Handlers
{
    public class TaltetoTransportAuthHandler : DelegatingHandler
    {
        /// <summary>
        /// This flag is static, so a 401 on any instance while a refresh is under way returns at
        /// once instead of queuing.
        /// </summary>
        private static bool _isReauthenticating;
        private readonly ITaltetoEnvironment _environment;
        private readonly IErrorReportingService _errorReportingService;
        private readonly IAuthenticator _authenticator;

        public TaltetoTransportAuthHandler(ITaltetoEnvironment environment, IErrorReportingService errorReportingService, IAuthenticator authenticator)
        {
            _environment = environment;
            _errorReportingService = errorReportingService;
            _authenticator = authenticator;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // The token read here is kept so the code can later tell whether another request
            // replaced it in the meantime.
            var authToken = Settings.AuthToken;
            // Removing first leaves a single Authorization value when the same request object
            // passes through again.
            request.Headers.Remove("Authorization");
            request.Headers.Add("Authorization", "Bearer " + authToken);

            ContextGroup currentContext = null;

            var contextKey = "current-context";

            // The context is read from the MonkeyCache barrel under this key; when it is absent,
            // no TaltetoContext header is sent.
            if (Barrel.Current.Exists(contextKey))
            {
                currentContext = Barrel.Current.Get<ContextGroup>(contextKey);
            }

            if (currentContext != null)
            {
                // The cached object's locale is overwritten before serialization. A setting of
                // de-DE yields de-DE, while en yields en, which is rewritten below.
                var cultureInfo = new CultureInfo(Settings.CurrentCulture);
                currentContext.ContextData.Locale = cultureInfo.Name;

                if(currentContext.ContextData.Locale.ToLowerInvariant() == "en")
                {
                    currentContext.ContextData.Locale = "en-US";  // Backend treats anything but this as British
                }

                // The context is sent as JSON, encoded as UTF-8 and then as Base64, so it fits in
                // a header value.
                var currentSerialized = JsonConvert.SerializeObject(currentContext);
                var currentEncoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(currentSerialized));

                request.Headers.Remove("TaltetoContext");
                request.Headers.Add("TaltetoContext", currentEncoded);
            }

            // The subscription key header is set only when the environment supplies a non-empty
            // key.
            if (!string.IsNullOrEmpty(_environment.OcpApimSubscriptionKey))
            {
                request.Headers.Remove("Ocp-Apim-Subscription-Key");
                request.Headers.Add("Ocp-Apim-Subscription-Key", _environment.OcpApimSubscriptionKey);
            }

            // The original request is never sent, so it stays available to be cloned again for a
            // resend.
            var requestClone = await request.CloneHttpRequestMessageAsync();
            HttpResponseMessage response = await base.SendAsync(requestClone, cancellationToken);

            // Only a 401 starts the refresh path; every other status is returned as it is.
            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                // If we're already reauthenticating, just quit
                // so we don't create an enless loop
                if (_isReauthenticating)
                {
                    return response;
                }

                await Semaphore.WaitAsync();

                // If the token changed while this request waited, another request has already
                // refreshed it, so this one resends without authenticating. For example, two
                // requests sent with token A both get 401; the first refreshes the token to B, and
                // the second then sees A differs from B and resends with B.
                if (authToken != Settings.AuthToken)
                {
                    Semaphore.Release();
                    return await ResendRequest(request, cancellationToken);
                }

                // The flag is set only while the semaphore is held and is cleared in finally, so a
                // failed refresh does not leave it set.
                _isReauthenticating = true;
                var gotNewToken = false;

                try
                {
                    var tokenResult = await _authenticator.Authenticate(
                        _environment.Authority,
                        _environment.TransportServiceResourceId,
                        _environment.TransportClientId,
                        _environment.ReturnUri,
                        true);

                    // A null result stores an empty token, which counts as having no token.
                    Settings.AuthToken = tokenResult == null ? "" : tokenResult.AccessToken;
                    gotNewToken = !string.IsNullOrEmpty(Settings.AuthToken);

                    // If we still don't have a token, try a standard auth
                    // without the silent flag
                    if (!gotNewToken)
                    {
                        tokenResult = await _authenticator.Authenticate(
                            _environment.Authority,
                            _environment.TransportServiceResourceId,
                            _environment.TransportClientId,
                            _environment.ReturnUri,
                            false);
                        Settings.AuthToken = tokenResult == null ? "" : tokenResult.AccessToken;
                        gotNewToken = !string.IsNullOrEmpty(Settings.AuthToken);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception here leaves gotNewToken false, because the second call runs
                    // only when the first produced no token; the original 401 is then returned.
                    _errorReportingService.ReportError(ex);
                }
                finally
                {
                    _isReauthenticating = false;
                    Semaphore.Release();
                }
                
                // Requests whose URI contains /.auth/me are not resent after a refresh and get the
                // original 401 back.
                if (gotNewToken && !request.RequestUri.OriginalString.Contains("/.auth/me"))
                {
                    return await ResendRequest(request, cancellationToken);
                }
            }

            return response;
        }

        /// <summary>
        /// Clones the untouched original again and sets its Authorization header to whatever
        /// Settings.AuthToken holds now. The response goes straight back, with no further 401
        /// handling.
        /// </summary>
        async Task<HttpResponseMessage> ResendRequest(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var requestClone = await request.CloneHttpRequestMessageAsync();
            requestClone.Headers.Remove("Authorization");
            requestClone.Headers.Add("Authorization", "Bearer " + Settings.AuthToken);
            return await base.SendAsync(requestClone, cancellationToken);
        }

        /// <summary>
        /// A single permit shared by all instances, so only one refresh or token comparison runs at
        /// a time.
        /// </summary>
        private static readonly SemaphoreSlim Semaphore = new SemaphoreSlim(1);
    }
}
