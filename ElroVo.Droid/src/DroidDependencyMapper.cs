/*
 * Supplies the Android bindings for the shared dependency container. When the base mapper calls
 * LoadChildDependencies, each platform interface is mapped to its concrete class in AppContainer.
 * Analytics is the exception: it is registered as one instance built here.
 */
using ElroVo.Droid.Services;
using ElroVo.Services.MIT;
using Talteto.Shared.Droid.Helpers;
using Talteto.Shared.Interfaces;
using Talteto.Shared.Services.Shared.Interfaces;

namespace ElroVo.Droid
{
    /// <summary>
    /// Registers the Android implementations of the platform services the shared code resolves.
    /// </summary>
    public class DroidDependencyMapper : DependencyMapper
    {
        public override void LoadChildDependencies()
        {
            AppContainer.Register<IAuthenticator, Authenticator>();
            AppContainer.Register<IFolderHelper, FolderHelper>();
            AppContainer.Register<INativeCookieService, NativeCookieService>();
            AppContainer.Register<IDownloadFilePickerService, DownloadFilePickerService>();
            AppContainer.Register<IFirebaseAnalyticsService>(new FirebaseAnalyticsService());
        }
    }
}
