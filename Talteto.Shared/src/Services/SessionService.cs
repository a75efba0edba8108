/*
 * Manages the user's session: switching to a context group, rebuilding permissions from the
 * backend authorization context, and logging out. SwitchContext can wipe the MonkeyCache barrels,
 * stores the context and copies its customer keys into Settings. It then deletes all permissions
 * before SetPermissions adds the server privileges, so permissions are rebuilt from empty. Logout
 * clears contexts, permissions, stored preferences or tokens, the ADAL token cache and native
 * cookies, and, unless offline, requests the authority's logout endpoint.
 */
using MonkeyCache.FileStore;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Talteto.Backend.Context;
using Talteto.Shared.Interfaces;
using Talteto.Shared.Services.Interfaces;
using Talteto.Models.Shared.Contexts;
using Talteto.Shared.Services.Shared.Interfaces;
using Microsoft.IdentityModel.Clients.ActiveDirectory;
using Xamarin.Essentials;
using Talteto.Shared.Services.Restaurant.Interfaces;

namespace Talteto.Shared.Services
{
    public class SessionService : ISessionService
    {
        private readonly ITrackerService _trackerService;
        private readonly IProductService _productService;
        private readonly IClaimService _claimService;
        private readonly IPermissionService _permissionService;
        private readonly INativeCookieService _nativeCookieService;
        private readonly IDialogService _dialogService;
        private readonly IContextService _contextService;
        private readonly ITaltetoEnvironment _taltetoEnvironment;
        private readonly ContextClient _contextClient;
        private readonly IFirebaseAnalyticsService _analyticsService;
        private readonly ITranslationService _translationService;

        public SessionService(ITrackerService trackerService, IProductService productService, IClaimService claimService, IPermissionService permissionService, INativeCookieService nativeCookieService, IDialogService dialogService, IContextService contextService, ITaltetoEnvironment taltetoEnvironment, ContextClient contextClient, IFirebaseAnalyticsService analyticsService, ITranslationService translationService)
        {
            _trackerService = trackerService;
            _productService = productService;
            _claimService = claimService;
            _permissionService = permissionService;
            _nativeCookieService = nativeCookieService;
            _dialogService = dialogService;
            _contextService = contextService;
            _taltetoEnvironment = taltetoEnvironment;
            _contextClient = contextClient;
            _analyticsService = analyticsService;
            _translationService = translationService;
        }

        public async Task SwitchContext(ContextGroup taltetoContext, bool clearLocalStorage = true)
        {
            // A null context is ignored: nothing is cleared, stored or reset.
            if (taltetoContext != null)
            {
                if (clearLocalStorage)
                {
                    ClearAllBarrels();
                }

                _contextService.StoreCurrentContext(taltetoContext);

                // Any exception while copying the keys or setting analytics user properties is
                // swallowed, so the permission reset below still runs.
                try
                {
                    Settings.CustKey = taltetoContext.ContextData.CustKey;
                    Settings.LdeKey = taltetoContext.ContextData.LdeKey;

                    // User properties are sent only when both keys are non-empty.
                    if (!string.IsNullOrEmpty(Settings.CustKey) && !string.IsNullOrEmpty(Settings.LdeKey))
                    {
                        _analyticsService.SetUserProperties(taltetoContext.ContextData.CustKey, taltetoContext.ContextData.LdeKey);
                    }
                }
                catch
                {
                }

                _permissionService.DeleteAllPermissions();

                await SetPermissions(taltetoContext);
            }
        }

        public void ClearAllBarrels()
        {
            // EmptyAll also removes cached translations; CacheLanguageData writes the translation
            // service's in-memory languages and versions back so they survive the wipe.
            Barrel.Current.EmptyAll();

            _translationService.CacheLanguageData();
        }

        public async Task SetPermissions(ContextGroup contextData)
        {
            var authCtxTask = await _contextClient.Authorization_GetAuthCtxAsync();
            // When the authorization call returns null no permissions are added, and after
            // SwitchContext's DeleteAllPermissions the user is left with none.
            if (authCtxTask != null)
            {
                var _userPermissions = authCtxTask.Result.Privileges.ToList();

                // The class is trimmed and lower-cased, so " DC " or "Cust" still match. Any other
                // class adds no extra view permission to the server privileges.
                switch (contextData.ContextClass.Trim().ToLowerInvariant())
                {
                    case "dc":
                        _userPermissions.Add("DISTRIBUTIONCENTER.VIEW");
                        break;
                    case "cust":
                        _userPermissions.Add("RESTAURANT.VIEW");
                        break;
                    default:
                        break;
                }

                _permissionService.AddPermissions(_userPermissions);
            }
        }

        public async Task Logout(bool clearLocalStorage = true, bool offline = false)
        {
            _contextService.ClearCurrentContext();
            _contextService.ClearContexts();
            _permissionService.DeleteAllPermissions();

            if (clearLocalStorage)
            {
                // The culture values are read before Preferences.Clear and written back after it,
                // so the user's language choice survives a full logout.
                var currentCulture = Settings.CurrentCulture;
                var selectedCulture = Settings.LanguageSpecificallySelected;

                Preferences.Clear();

                ClearAllBarrels();

                Settings.CurrentCulture = currentCulture;
                Settings.LanguageSpecificallySelected = selectedCulture;
            }
            else
            {
                // Without local storage clearing, only the tokens, user id and customer keys are
                // reset; cached barrels and other preferences remain.
                Settings.AuthToken = null;
                Settings.ContextToken = null;
                Settings.TaltetoToken = null;
                Settings.UserId = null;
                Settings.LdeKey = null;
                Settings.CustKey = null;
            }

            // If the token cache holds items, a new context is built for the first item's
            // authority, and that context's cache is the one cleared.
            AuthenticationContext authContext = new AuthenticationContext(_taltetoEnvironment.Authority);
            if (authContext.TokenCache.ReadItems().Any())
            {
                authContext = new AuthenticationContext(authContext.TokenCache.ReadItems().First().Authority);
            }

            authContext.TokenCache.Clear();

            var uri = new Uri(new Uri(_taltetoEnvironment.Authority), "/oauth2/logout");

            _nativeCookieService?.ClearCookies();

            // Offline logout skips the HTTP request; all local clearing above has already
            // happened.
            if (!offline)
            {
                using (var client = new System.Net.Http.HttpClient())
                {
                    var request = new HttpRequestMessage(HttpMethod.Get, uri.AbsoluteUri);

                    await client.SendAsync(request);
                }
            }
        }

        /// <summary>
        /// Same as Logout with offline set, so no network request is made.
        /// </summary>
        public async Task LogoutOffline(bool clearLocalStorage = true)
        {
            await Logout(clearLocalStorage, true);
        }

        /// <summary>
        /// Delegates to Logout with offline left false, so the logout endpoint is requested.
        /// </summary>
        public async Task LogoutWithCheck(bool clearLocalStorage = true)
        {
            await Logout(clearLocalStorage);
        }
    }
}
