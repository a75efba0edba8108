/*
 * Shared constants: the two context-type codes, sync repeat and delay values, and the temporary
 * image folder, size limit and lifetime.
 */
namespace Talteto.Shared
{
    public static class Constants
    {
        public const string ContextTypeCust = "cust";
        public const string ContextTypeDc = "dc";

        // Sync/timings
        public const int SyncRepeatCount = 10;
        public const int SyncServiceLoopDelay = 5000;
        public const int DelayBetweenAddSyncItem = 500;

        // images
        public const string TempImagesFolder = "Talteto/temp_images/";
        public const int MaxImageSize = 3000000;
        public const int ImageLifetime = 30;
    }
}
