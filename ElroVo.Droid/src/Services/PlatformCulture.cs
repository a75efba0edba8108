/*
 * Parses a platform locale tag into language and locale parts, after normalising underscores to
 * dashes.
 */
using System;

namespace ElroVo.Droid.Services
{
    /// <summary>
    /// A platform locale tag such as "en-US" or "en_US", split into its language and locale parts.
    /// </summary>
    public class PlatformCulture
    {
        public PlatformCulture(string platformCultureString)
        {
            if (string.IsNullOrEmpty(platformCultureString))
                throw new ArgumentException("Expected culture identifier", nameof(platformCultureString));

            PlatformString = platformCultureString.Replace("_", "-");
            var dashIndex = PlatformString.IndexOf("-", StringComparison.Ordinal);
            // Example: "pt_BR" becomes "pt-BR" with the dash at index 2, giving language "pt" and
            // locale "BR". "de" has no dash, giving language "de" and an empty locale. A dash at
            // index 0 counts as no dash, so the whole string becomes the language.
            LanguageCode = dashIndex > 0 ? PlatformString.Substring(0, dashIndex) : PlatformString;
            // Only the first dash splits the tag, so "zh-Hant-TW" gives locale "Hant-TW".
            LocaleCode = dashIndex > 0 ? PlatformString.Substring(dashIndex + 1) : string.Empty;
        }

        public string PlatformString { get; }
        public string LanguageCode { get; }
        public string LocaleCode { get; }

        public override string ToString() => PlatformString;
    }
}
