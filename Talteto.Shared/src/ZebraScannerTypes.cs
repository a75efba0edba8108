/*
 * String codes that enable or disable the scanner plugin.
 */
namespace Talteto.Shared
{
    public static class ZebraScannerTypes
    {
        public const string Disable = "DISABLE_PLUGIN";
        public const string Enable = "ENABLE_PLUGIN";
    }
}
