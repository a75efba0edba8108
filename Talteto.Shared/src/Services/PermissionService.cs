/*
 * Stores the user's privileges as a JSON list of strings in Settings.Privileges and checks names
 * against it case-insensitively. A leading "!" on a name means the user must not have that
 * privilege. The list is read again and deserialized on every check.
 */
namespace Talteto.Shared.Services
{
    using System.Collections.Generic;
    using System.Linq;
    using Talteto.Shared.Services.Interfaces;
    using Newtonsoft.Json;

    /// <summary>
    /// Permission Service
    /// </summary>
    public class PermissionService : IPermissionService
    {
        private static IEnumerable<string> Permission
        {
            get
            {
                // Empty settings and settings that fail to parse both read as no privileges.
                if (string.IsNullOrEmpty(Settings.Privileges))
                {
                    return new List<string>();
                }

                try
                {
                    return JsonConvert.DeserializeObject<List<string>>(Settings.Privileges);
                }
                catch
                {
                    return new List<string>();
                }

            }
        }

        /// <summary>
        /// Has permission with reverted check
        /// </summary>
        /// <remarks>
        /// When the permission has "!" at the befining, the function checks that
        /// the permission is not assigned
        /// </remarks>
        /// <param name="permission"></param>
        /// <returns></returns>
        public bool HasPermission(string permission)
        {
            // Trim removes "!" from both ends, so "!admin" is checked as "admin" and the result is
            // then negated.
            string perm = permission?.Trim('!');

            var hasPermission = Permission.Any(p => p.Equals(perm, System.StringComparison.OrdinalIgnoreCase));

            if (!string.IsNullOrEmpty(permission))
            {
                if (permission.StartsWith("!"))
                {
                    return !hasPermission;
                }

                return hasPermission;
            }

            return false;
        }

        public bool HasPermission(IEnumerable<string> permissions, bool oneOf = false)
        {
            // By default every entry must pass, so for ["a","!b"] the user needs "a" and must lack
            // "b". An empty list gives 0 == 0, which is true, while with oneOf it gives false.
            var hasPermissionsCount = permissions.Where(p => this.HasPermission(p)).Count();

            if (oneOf)
            {
                return hasPermissionsCount > 0;
            }

            return hasPermissionsCount == permissions.Count();
        }

        public void AddPermissions(IList<string> permissions)
        {
            // Replaces any stored list instead of adding to it; duplicates are removed with the
            // default case-sensitive comparer.
            Settings.Privileges = JsonConvert.SerializeObject(permissions.Distinct());
        }

        public void DeleteAllPermissions()
        {
            Settings.Privileges = string.Empty;
        }
    }
}
