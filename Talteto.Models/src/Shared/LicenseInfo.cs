/*
 * Pairs a package title with the URL of its license.
 */
namespace Talteto.Models.Shared
{
    public class LicenseInfo
    {
        public string PackageTitle { get; set; }
        public string LicenseUrl { get; set; }
    }
}
