/*
 * Provides the app's culture handling on Android: a currency-code to symbol lookup, the list of
 * cultures the app's string resources cover, switching the current culture, and picking a starting
 * culture. SetLocale and GetCurrentCultureInfo share Settings.CurrentCulture and the cached
 * _currentCulture. Once a culture has been saved, GetCurrentCultureInfo returns it. Otherwise it
 * derives one from the Android default locale through a chain of fallbacks that ends in English.
 * The currency map is built once in the constructor and only read afterwards.
 */
using Talteto.Shared.i18n;
using ElroVo.Helpers;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Threading;
using Talteto.Shared.Extensions;
using Talteto.Shared;
using Constants = ElroVo.Helpers.Constants;
using Settings = Talteto.Shared.Settings;

namespace ElroVo.Droid.Services
{
    public class LocalizationService : ILocalizationService
    {
        /// <summary>
        /// Cache of the saved culture, filled by SetLocale or lazily by GetCurrentCultureInfo; it
        /// is not consulted when nothing is saved.
        /// </summary>
        private CultureInfo _currentCulture; 
        
        private readonly IDictionary<string, string> _currencyMap;

        public LocalizationService()
        {
            // Maps ISO currency codes to display symbols through each specific culture's region;
            // neutral cultures are dropped before any RegionInfo is built.
            _currencyMap = CultureInfo.GetCultures(CultureTypes.AllCultures)
                                    .Where(c => !c.IsNeutralCulture)
                                    .Select(culture =>
                                    {
                                        try
                                        {
                                            // The invariant culture has no region, and cultures
                                            // whose LCID RegionInfo rejects are caught and
                                            // dropped, so no single culture can stop the map from
                                            // being built.
                                            return culture.LCID == CultureInfo.InvariantCulture.LCID
                                                            ? null
                                                            : new RegionInfo(culture.LCID);
                                        }
                                        catch
                                        {
                                            return null;
                                        }
                                    })
                                    .Where(ri => ri != null)
                                    .GroupBy(ri => ri.ISOCurrencySymbol)
                                    .ToDictionary(x => x.Key, x => x.First().CurrencySymbol);
        }

        public bool TryGetCurrencySymbol(string ISOCurrencySymbol, out string symbol)
        {
            // The lookup is case-sensitive on the code as stored, and a null code makes the
            // dictionary throw ArgumentNullException.
            return _currencyMap.TryGetValue(ISOCurrencySymbol, out symbol);
        }

        public CultureInfo[] GetSupportedLanguages()
        {
            var supportedLangauges = new List<CultureInfo>();

            var resourceManager = new ResourceManager(Constants.ResourceIdentifier, typeof(App).Assembly);
            CultureInfo[] cultures = CultureInfo.GetCultures(CultureTypes.AllCultures);

            foreach (CultureInfo ci in cultures)
            {
                try
                {
                    CultureInfo currentCultureInfo = new CultureInfo(ci.Name);
                    // createIfNotExists is true and tryParents is false, so a set is found only
                    // when resources exist for this exact culture.
                    ResourceSet resourceSet = resourceManager.GetResourceSet(currentCultureInfo, true, false);
                    // Specific cultures qualify only through resources of their own; the invariant
                    // culture's empty name is excluded here.
                    if (resourceSet != null && !string.IsNullOrEmpty(ci.Name) && !ci.IsNeutralCulture)
                    {
                        supportedLangauges.Add(ci);
                    }
                    else
                    {
                        // A culture without its own resources is retried by its two-letter
                        // language, but only a neutral culture is added on that result, so fr is
                        // listed when fr resources exist while fr-BE without its own resources is
                        // not.
                        currentCultureInfo = new CultureInfo(ci.TwoLetterISOLanguageName);
                        resourceSet = resourceManager.GetResourceSet(currentCultureInfo, true, false);

                        if (resourceSet != null)
                        {
                            if (!string.IsNullOrEmpty(ci.Name) && ci.IsNeutralCulture)
                            {
                                supportedLangauges.Add(ci);
                            }
                        }
                    }
                }
                catch (CultureNotFoundException exc)
                {
                    // Only culture lookup failures are logged and skipped; any other exception
                    // leaves the method.
                    Console.WriteLine(exc.InvalidCultureName + " is not available on the machine or is an invalid culture identifier.");
                }
            }
            return supportedLangauges.ToArray();
        }

        public void SetLocale(CultureInfo ci)
        {
            // Only the calling thread's cultures change; the name is persisted so later
            // GetCurrentCultureInfo calls return this culture.
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;

            Settings.CurrentCulture = ci.Name;
            _currentCulture = ci;
        }

        public CultureInfo GetCurrentCultureInfo(string language)
        {
            if (!string.IsNullOrEmpty(Settings.CurrentCulture))
            {
                // SetLocale sets the cache and the saved name together, so the cache is returned
                // without comparing names; the language argument is ignored on this path.
                return _currentCulture ?? (_currentCulture = new CultureInfo(Settings.CurrentCulture));
            }

            string netLanguage = "en";

            Java.Util.Locale androidLocale = Java.Util.Locale.Default;
            // Java locale strings use underscores, so en_US becomes en-US before the .NET mapping;
            // in_ID, for instance, becomes in-ID and then id-ID.
            netLanguage = AndroidToDotnetLanguage(androidLocale.ToString().Replace("_", "-"));
            CultureInfo ci = null;
            try
            {
                ci = new CultureInfo(netLanguage);
                // A culture that can be built but fails IsSupportedCulture is handled like an
                // unknown one and sends control to the next fallback.
                if (!ci.IsSupportedCulture(this))
                    throw new CultureNotFoundException();
            }
            catch (CultureNotFoundException)
            {
                try
                {
                    // The second try is the caller's language; a null or empty value skips
                    // straight to the language-code fallback.
                    string language2 = language;

                    if (string.IsNullOrEmpty(language2))
                    {
                        throw new CultureNotFoundException();
                    }

                    ci = new CultureInfo(language2);

                    if (!ci.IsSupportedCulture(this))
                        throw new CultureNotFoundException();

                }
                catch (CultureNotFoundException)
                {
                    try
                    {
                        // The third try uses the language part of the device tag via
                        // PlatformCulture, with gsw replaced by de-CH.
                        var s = ToDotnetFallbackLanguage(new PlatformCulture(netLanguage));
                        ci = new CultureInfo(s);

                        if (!ci.IsSupportedCulture(this))
                            throw new CultureNotFoundException();

                    }
                    catch (CultureNotFoundException)
                    {
                        // English is the last resort; none of the results on this path are cached
                        // or saved.
                        ci = new CultureInfo("en");
                    }
                }
            }
            return ci;
        }

        string AndroidToDotnetLanguage(string androidLanguage)
        {
            var netLanguage = androidLanguage;

            // Only these exact tags are rewritten and any other tag passes through unchanged, so
            // ms-BN, ms-MY and ms-SG all become ms.
            switch (androidLanguage)
            {
                case "ms-BN":   // "Malaysian (Brunei)" not supported .NET culture
                case "ms-MY":   // "Malaysian (Malaysia)" not supported .NET culture
                case "ms-SG":   // "Malaysian (Singapore)" not supported .NET culture
                    netLanguage = "ms"; // closest supported
                    break;
                case "in-ID":  // "Indonesian (Indonesia)" has different code in  .NET
                    netLanguage = "id-ID"; // correct code for .NET
                    break;
                case "gsw-CH":  // "Schwiizertüütsch (Swiss German)" not supported .NET culture
                    netLanguage = "de-CH"; // closest supported
                    break;
            }
            return netLanguage;
        }

        string ToDotnetFallbackLanguage(PlatformCulture platCulture)
        {
            var netLanguage = platCulture.LanguageCode; // use the first part of the identifier (two chars, usually);

            // gsw is the only language code replaced; every other code is returned as it is.
            switch (platCulture.LanguageCode)
            {
                case "gsw":
                    netLanguage = "de-CH"; // equivalent to German (Switzerland) for this app
                    break;
            }
            return netLanguage;
        }
    }
}
