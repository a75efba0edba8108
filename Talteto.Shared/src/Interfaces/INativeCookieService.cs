/*
 * Contract for clearing the cookies held by the native layer.
 */
namespace Talteto.Shared.Interfaces
{
    public interface INativeCookieService
    {
        void ClearCookies();
    }
}
