/*
 * Checks a permission and prompts for it only when it isn't already granted, then returns the
 * final status, which may still be denied.
 */
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Talteto.Shared.Helpers
{
    public static class PermissionHelper
    {
        public static async Task<PermissionStatus> CheckAndRequestPermissionAsync<T>(T permission)
            where T : Permissions.BasePermission
        {
            var status = await permission.CheckStatusAsync();

            if (status != PermissionStatus.Granted)
            {
                status = await permission.RequestAsync();
            }

            return status;
        }
    }
}
