using Talteto.Models.Shared.Contexts;
using System.Threading.Tasks;

namespace Talteto.Shared.Services.Interfaces
{
    /// <summary>
    /// SwitchContext and all three logout methods default clearLocalStorage to true, so local data
    /// is cleared unless false is passed. Per its doc, SwitchContext logs out before setting the
    /// new context.
    /// </summary>
    public interface ISessionService
    {
        /// <summary>
        /// Switches the current context, calls logout and sets the current context to the one supplied
        /// </summary>
        /// <param name="taltetoContext">The new context to set</param>
        /// <param name="clearLocalStorage">optional value to clear the local storage</param>
        /// <returns></returns>
        Task SwitchContext(ContextGroup taltetoContext, bool clearLocalStorage = true);

        /// <summary>
        /// Clears the barrel cache for all table injection barrels
        /// </summary>
        void ClearAllBarrels();

        /// <summary>
        /// Logs out the current user.
        /// </summary>
        /// <param name="clearLocalStorage">Clears all local database tables and cache except last account and cached service addresses if set to true(default)</param>
        /// <param name="offline">Tells if app is in offline or online mode</param>
        /// <returns></returns>
        Task Logout(bool clearLocalStorage = true, bool offline = false);

        /// <summary>
        /// First asyncronously check for unsynced data then log out, showing messages to the user that are defined in the translation table
        /// </summary>
        /// <param name="clearLocalStorage"></param>
        /// <returns>Void task</returns>
        Task LogoutWithCheck(bool clearLocalStorage = true);

        /// <summary>
        /// Applies the permissions of the given context group and returns no result.
        /// </summary>
        Task SetPermissions(ContextGroup taltetoContext);

        /// <summary>
        /// Logs out the user 
        /// </summary>
        /// <param name="clearLocalStorage">Clears all local database tables and cache except last account and cached service addresses if set to true(default)</param>
        /// <returns>Void task</returns>
        Task LogoutOffline(bool clearLocalStorage = true);
    }
}
