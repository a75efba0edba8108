/*
 * Declares culture handling: currency symbol lookup by ISO code through a Try pattern, supported
 * languages, the culture for a language, and setting the locale.
 */
using System.Globalization;

namespace Talteto.Shared.i18n
{
    public interface ILocalizationService
    {
        bool TryGetCurrencySymbol(string ISOCurrencySymbol, out string symbol);

        CultureInfo[] GetSupportedLanguages();

        CultureInfo GetCurrentCultureInfo(string language);

        void SetLocale(CultureInfo cultureInfo);
    }
}
