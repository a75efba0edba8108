/*
 * Holds app-wide settings: cache lifetime, delays, quantity limits, service URLs, storage-type
 * keys, delivery-type and state codes, and the folder names used for counting files.
 */
using System;

namespace ElroVo.Helpers
{
    public static class Constants
    {
        /// <summary>
        /// Read as a number of minutes, so the default catalog lifetime is one hour.
        /// </summary>
        public const int LifeTimeCatalogMinutes = 60;
        public const double DefaultValidationDelay = 1500;
        public const double DefaultShoppingCartSaveDelay = 2000;
        /// <summary>
        /// A const value is compiled into every caller that references it, so changing any const
        /// here means rebuilding that code.
        /// </summary>
        public const int MaxItemQuantity = 10000;

        public const string ContextApplicationState = "GA";

        /// <summary>
        /// This field, TaltetoApplicationKey and ConnectionTimeOut are static rather than const,
        /// so they can be reassigned at run time.
        /// </summary>
        public static string ResourceIdentifier = "ElroVo.Resx.AppResources";
        public const string PushRegisterDeviceUrl = "https://push-register.example/";

        /// <summary>
        /// Contains a {0} composite-format placeholder, so it has to be filled in with
        /// string.Format before use.
        /// </summary>
        public const string ContactUsPageUrl = "https://contentbuild{0}.example/appdata/SupportContactLogin.json";
        public const string PlayStoreUrl = "https://play.google.com/store/apps/details?id=YOUR_PLAY_STORE_APP_ID";
        public const string AppStoreUrl = "itms-apps://itunes.apple.com/app/apple-store/idYOUR_APP_STORE_ID?mt=8";
        public static string TaltetoApplicationKey = "HC";
        public static TimeSpan ConnectionTimeOut = TimeSpan.FromSeconds(90);

        public const string FrozenKey = "2";
        public const string ChilledKey = "4";
        public const string DryKey = "8";

        public const string CNSDistDeliType = "DISTDELI";
        public const string CNSPalletDeliType = "PALLETDELI";
        public const string CNSStateBad = "BAD";
        public const string CNSStateUnknown = "UNKNOWN";
        public const string CNSStateGood = "GOOD";

        /// <summary>
        /// Nested class that groups the folder names for the MIT file sets: an origin folder, a
        /// copy folder and an attachment folder.
        /// </summary>
        public class MIT
        {
            public const string OriginFolder = "mit_origin";
            public const string CopyFolder = "mit_copy";
            public const string AttachmentFolder = "mit_attachment";
        }
    }
}
