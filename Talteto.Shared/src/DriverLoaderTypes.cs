/*
 * String codes for the loader role and for the current and previous driver.
 */
namespace Talteto.Shared
{
    public static class DriverLoaderTypes
    {
        public const string Loader = "LOADER";

        public const string CurrentDriver = "CURRENT_DRIVER";
        public const string PreviousDriver = "PREVIOUS_DRIVER";
    }
}
