/*
 * Tells whether a culture's two-letter language matches any culture that the localization service
 * reports as supported. Only the language is compared, so fr-CA matches a supported fr-FR.
 */
using Talteto.Shared.i18n;
using Talteto.Shared.ViewModels;
using System.Globalization;
using System.Linq;

namespace Talteto.Shared.Extensions
{
    public static class CultureExtensions
    {
        /// <summary>
        /// Filled from the service passed to the first call and kept for the life of the process;
        /// later calls ignore their localizationService argument.
        /// </summary>
        private static CultureInfo[] _cachedSupportedLanguagesList;

        public static bool IsSupportedCulture(
            this CultureInfo cultureInfo, ILocalizationService localizationService)
        {
            if (_cachedSupportedLanguagesList == null)
            {
                _cachedSupportedLanguagesList = localizationService.GetSupportedLanguages();
            }

            return _cachedSupportedLanguagesList.Any(
                culture => culture.TwoLetterISOLanguageName == cultureInfo.TwoLetterISOLanguageName);
        }
    }
}
