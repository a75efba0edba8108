/*
 * Clears all cookies in the Android WebView cookie manager through the shared interface.
 */
using Talteto.Shared.Interfaces;

namespace Talteto.Shared.Droid.Helpers
{
    public class NativeCookieService : INativeCookieService
    {
        public void ClearCookies()
        {
            Android.Webkit.CookieManager.Instance.RemoveAllCookie();
        }
    }
}
