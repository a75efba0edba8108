/*
 * Carries the app's name, package name, version and build number; TripAllocation embeds it.
 */
namespace Talteto.Models.Driver
{
    public class AppInfo
    {
        public string AppName { get; set; }
        public string AppPackageName { get; set; }
        public string AppVersion { get; set; }
        public string AppBuildNumber { get; set; }
    }
}
