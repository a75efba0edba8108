/*
 * Acquires an Azure AD token with ADAL: silently from the token cache by default, otherwise
 * through an interactive sign-in hosted by the current activity. When the cache already holds
 * items, the context is rebuilt on the first cached item's authority, so the passed authority is
 * used only while the cache is empty.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Java.Lang;
using Microsoft.IdentityModel.Clients.ActiveDirectory;
using System;
using System.Linq;
using System.Threading.Tasks;
using Talteto.Shared.Interfaces;

namespace Talteto.Shared.Droid.Helpers
{
    public class Authenticator : IAuthenticator
    {
        private Context CurrentContext
        {
            get
            {
                return Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity;
            }
        }
        public async Task<AuthenticationResult> Authenticate(string authority, string resource, string clientId, string returnUri, bool silent = true, string username = null)
        {
            var authContext = new AuthenticationContext(authority);

            if (authContext.TokenCache.ReadItems().Any())
            {
                authContext = new AuthenticationContext(authContext.TokenCache.ReadItems().First().Authority);
            }

            AuthenticationResult authResult = null;
            // A null or empty username allows any account; otherwise the name goes to the
            // interactive calls as an optional displayable-id hint.
            var userId = string.IsNullOrEmpty(username) ? UserIdentifier.AnyUser : new UserIdentifier(username, UserIdentifierType.OptionalDisplayableId);

            try
            {
                if (silent)
                {
                    authResult = await authContext.AcquireTokenSilentAsync(resource, clientId);
                }
                else
                {
                    authResult = await authContext.AcquireTokenAsync(resource, clientId, new Uri(returnUri), new PlatformParameters((Activity)CurrentContext), userId);
                }
            }
            catch (AdalSilentTokenAcquisitionException ex)
            {
                // A failed silent attempt falls back to the interactive prompt with the same
                // arguments, and other exception types reach the caller.
                authResult = await authContext.AcquireTokenAsync(resource, clientId, new Uri(returnUri), new PlatformParameters((Activity)CurrentContext), userId);
            }

            return authResult;
        }
    }
}
