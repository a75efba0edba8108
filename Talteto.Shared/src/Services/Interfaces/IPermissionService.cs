/*
 * Declares a permission set that can be filled and cleared, and queried for one permission or for
 * a list with a oneOf flag that is false by default.
 */
using System.Collections.Generic;

namespace Talteto.Shared.Services.Interfaces
{
    public interface IPermissionService
    {

        bool HasPermission(string permission);
        bool HasPermission(IEnumerable<string> permissions, bool oneOf = false);
        void AddPermissions(IList<string> permissions);
        void DeleteAllPermissions();
    }
}
