using Talteto.Models.Shared.Contexts;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Talteto.Shared.Services.Interfaces
{
    /// <summary>
    /// HasContext, AzureBlobAddress and ClocKey describe the current context, so they follow
    /// StoreCurrentContext and ClearCurrentContext. The two availability checks report failure by
    /// throwing, so callers need both a catch and a check of the result. As an example of the
    /// version argument, new System.Version("1.2.0") has Major 1, Minor 2, Build 0 and Revision -1.
    /// </summary>
    public interface IContextService
    {
        /// <summary>
        /// Returns true if a context has been set, otherwise false
        /// </summary>
        bool HasContext { get; }

        /// <summary>
        /// Azure blob address for the current context
        /// </summary>
        string AzureBlobAddress { get; }

        /// <summary>
        /// ClocKey for the current context
        /// </summary>
        string ClocKey { get; }

        /// <summary>
        /// calls all the context manager IDs and gets back a collection of the contexts
        /// from each manager.
        /// </summary>
        /// <param name="displayId">id of the user</param>
        /// <param name="appKey">appKey from the native app needed to pass on to the contextManagers</param>
        /// <param name="force">should force refresh?</param>
        /// <returns></returns>
        Task<IEnumerable<ContextGroup>> GetContextAsync(string displayId, string appKey, string envKey, bool force = false);

        /// <summary>
        /// stores the supplied context
        /// </summary>
        /// <param name="context">the ContextGroup to store</param>
        void StoreCurrentContext(ContextGroup context);

        /// <summary>
        /// Gets the current context
        /// </summary>
        /// <returns>The current context</returns>
        ContextGroup GetCurrentContext();

        /// <summary>
        /// Clears the current context
        /// </summary>
        void ClearCurrentContext();

        /// <summary>
        /// Clears all contexts - note all cached data for the known contexts will be used
        /// after this.
        /// </summary>
        void ClearContexts();

        /// <summary>
        /// Check whether the app with specified identifier is supported for the current store (iOS/Android) and country (business directory from the session)
        /// Returns bool if successfully, otherwise throws
        /// </summary>
        /// <param name="appIdentifier">The identifier property of this app from NavigationLoginInfoModel</param>
        /// <param name="deployKey">deployment key from portal to retrieve app store information</param>
        /// <exception cref="ConnectionFailedException">Thrown when no internet connection was found</exception>
        /// <exception cref="ServiceException">Thrown when request to portal fails</exception>
        /// <returns>bool if availability for app store and country otherwise throws an exception</returns>
        Task<bool> AppIsAvailableForStoreAndCountry(string appIdentifier, string deployKey, string appState);

        /// <summary>
        /// Check if a new major version of the app is available from the specified business directory for the app identifier on the app store
        /// </summary>
        /// <param name="appIdentifier">The identifier property of this app from NavigationLoginInfoModel</param>
        /// <param name="appCurrentVersion">The current running version of this app (1.2.0)</param>
        /// <exception cref="ConnectionFailedException">Thrown when no internet connection was found</exception>
        /// <exception cref="ServiceException">Thrown when request to portal fails</exception>
        /// <returns>bool if new major version has been found otherwise throws an exception</returns>
        Task<bool> IsNewMajorVersionAvailable(string appIdentifier, System.Version appCurrentVersion, string appState);
    }
}
