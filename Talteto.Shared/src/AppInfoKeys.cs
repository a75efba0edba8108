/*
 * Holds the short environment codes for development, test and production as string constants.
 */
namespace Talteto.Shared
{
    public static class AppInfoKeys
    {
        public const string DevEnvironment = "DEV";
        public const string TestEnvironment = "TST";
        public const string ProdEnvironment = "PRD";
    }
}
