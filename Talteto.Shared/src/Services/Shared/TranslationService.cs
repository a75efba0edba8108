/*
 * Provides translated strings from an in-memory map of culture code to key/text pairs. English
 * (en-US) is loaded from an embedded JSON resource and serves as the fallback. Other languages
 * come from a remote translation API and are cached in the MonkeyCache barrel for 90 days,
 * together with the version string they were downloaded under, so a new remote version triggers a
 * fresh download. The constructor loads English and then blocks until the device or context
 * language is loaded. CacheLanguageData rewrites the in-memory languages and versions into the
 * barrel after it has been emptied.
 */
using MonkeyCache;
using MonkeyCache.FileStore;
using Talteto.Models.Shared;
using Talteto.Models.Shared.Localization;
using Talteto.Shared.Interfaces;
using Talteto.Shared.i18n;
using Talteto.Shared.Services.Interfaces;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Talteto.Shared.Services.Shared
{
    public class TranslationService : ITranslationService
    {
        private const string _fallbackLanguage = "en-US";

        private readonly ITaltetoEnvironment _environment;
        private readonly IConnectivityService _connectivityService;
        private readonly IErrorReportingService _errorReportingService;

        /// <summary>
        /// Maps a culture code to its key/text pairs; "en-US" holds the fallback set.
        /// </summary>
        private IDictionary<string, IDictionary<string, string>> _languages;
        /// <summary>
        /// Keyed by the full barrel tag ("translation-version-" plus culture). It is rebuilt from
        /// the barrel after each successful language load, so CacheLanguageData can restore the
        /// versions.
        /// </summary>
        private IDictionary<string, string> _languageVersions;

        /// <summary>
        /// Assigned only on iOS and Android. Elsewhere the constructor uses an empty culture name.
        /// </summary>
        private readonly System.Globalization.CultureInfo ci;

        /// <summary>
        /// Holds the first successful languages.json result; failed fetches are not stored, so
        /// later calls retry.
        /// </summary>
        private IList<CultureInfo> SupportedLanguages { get; set; }

        public TranslationService(ITaltetoEnvironment environment, IErrorReportingService errorReportingService, IContextService contextService, IConnectivityService connectivityService)
        {
            _environment = environment;
            _connectivityService = connectivityService;
            _errorReportingService = errorReportingService;
            _languages = new Dictionary<string, IDictionary<string, string>>();
            _languageVersions = new Dictionary<string, string>();

            if (Device.RuntimePlatform == Device.iOS || Device.RuntimePlatform == Device.Android)
            {
                // The current culture is reset to the device's installed UI culture only when the
                // user has not chosen a language.
                if (!Settings.LanguageSpecificallySelected)
                {
                    Settings.CurrentCulture = CultureInfo.InstalledUICulture.IetfLanguageTag;
                }

                // The current context's locale, or an empty string when there is none, is passed
                // to the platform localization service to pick the culture.
                ci = DependencyService.Get<ILocalizationService>().GetCurrentCultureInfo(contextService.GetCurrentContext()?.ContextData?.Locale ?? string.Empty);
            }

            // English is loaded first so that lookups have a fallback even if the requested
            // language fails to load.
            LoadEnglishDefaultStrings();

            // Task.Run(...).Result blocks the constructor until the language load finishes on the
            // thread pool.
            var success = Task.Run(() => SetTranslationLanguage(ci?.Name ?? string.Empty)).Result;

            if (!success)
            {
                // A failed load is only reported; the service keeps working with whatever
                // languages are in memory.
                _errorReportingService.ReportError(new Exception("Translations not loading for " + ci?.Name));
            }
        }

        public string GetTranslationForKey(string key, string cultureCode)
        {
            try
            {
                // "en" in any casing is mapped to "en-US", the key English is stored under.
                if (cultureCode.ToLowerInvariant() == "en")
                {
                    cultureCode = _fallbackLanguage;
                }

                // Lookup order is the requested culture, then English, then the key itself.
                // Example: if "de-DE" lacks "Save", the English text is returned, and if English
                // lacks it too, "Save" is returned.
                if (_languages.ContainsKey(cultureCode) && _languages[cultureCode].ContainsKey(key))
                {
                    return _languages[cultureCode][key];
                }

                if (_languages.ContainsKey(_fallbackLanguage) && _languages[_fallbackLanguage].ContainsKey(key))
                {
                    return _languages[_fallbackLanguage][key];
                }
            }
            catch (Exception ex)
            {
                // A null culture code throws in ToLowerInvariant; the exception lands here and the
                // key is returned.
                _errorReportingService.ReportError(ex, new Dictionary<string, string>() { { "cultureCode ", cultureCode }, { "key", key } });
            }

            return key;
        }

        public async Task<bool> SetTranslationLanguage(string cultureCode)
        {
            if (cultureCode.ToLowerInvariant() == "en")
            {
                cultureCode = _fallbackLanguage;
            }

            // A null result (nothing downloadable and nothing cached) returns false and leaves the
            // in-memory languages unchanged.
            var translations = await GetLanguage(cultureCode);

            if (translations != null && _languages != null)
            {
                if (_languages.ContainsKey(cultureCode))
                {
                    _languages[cultureCode] = translations;
                }
                else
                {
                    _languages.Add(cultureCode, translations);
                }

                // Only non-expired barrel keys are read. Every stored version tag is copied, not
                // just this culture's, and the result replaces the previous map.
                var versionKeys = Barrel.Current.GetKeys(CacheState.Active).Where(k => k.StartsWith("translation-version-", StringComparison.CurrentCulture));

                _languageVersions = new Dictionary<string, string>();

                foreach (string versionKey in versionKeys)
                {
                    _languageVersions.Add(versionKey, Barrel.Current.Get<string>(versionKey));
                }

                return true;
            }

            return false;
        }

        protected async Task<string> GetTranslationsVersion()
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    // The base address is a format string whose placeholder receives the file
                    // name; one version.txt serves all languages.
                    var url = string.Format(_environment.TranslationApiBaseAddress, "version.txt");

                    HttpResponseMessage getResponse = await client.GetAsync(url);

                    // Any status other than 200 is reported and yields null, as does any
                    // exception.
                    if (getResponse.StatusCode != HttpStatusCode.OK)
                    {
                        _errorReportingService.ReportError(new Exception($"Status code {getResponse.StatusCode} while getting translation versions"));
                        return null;
                    }
                    var data = await getResponse.Content.ReadAsStringAsync();

                    return data;
                }
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
                return null;
            }
        }

        protected async Task<IDictionary<string, string>> GetLanguageFromRemote(string cultureCode)
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    // The culture code is lower-cased for the file name, so "de-DE" requests
                    // "de-de.json". The body is a flat JSON object of key to text.
                    var url = string.Format(_environment.TranslationApiBaseAddress, $"{cultureCode.ToLowerInvariant()}.json");
                    HttpResponseMessage getResponse = await client.GetAsync(url);

                    if (getResponse.StatusCode != HttpStatusCode.OK)
                    {
                        _errorReportingService.ReportError(new Exception($"Status code {getResponse.StatusCode} while getting translations for {cultureCode}"));
                        return null;
                    }
                    var data = await getResponse.Content.ReadAsStringAsync();

                    return JsonConvert.DeserializeObject<IDictionary<string, string>>(data);
                }
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
                return null;
            }
        }

        protected void LoadEnglishDefaultStrings()
        {
            try
            {
                var fileStr = string.Empty;

                // The resource name embeds the fallback culture, giving
                // "Talteto.Shared.Localization.en-US.json".
                using (Stream stream = typeof(TranslationService).GetTypeInfo().Assembly.GetManifestResourceStream($"Talteto.Shared.Localization.{_fallbackLanguage}.json"))
                using (StreamReader sr = new StreamReader(stream))
                {
                    fileStr = sr.ReadToEnd();
                }

                // Records are grouped by Name, so duplicate names keep the first record's value
                // instead of throwing in ToDictionary.
                var englishTranslation = JsonConvert.DeserializeObject<Translation>(fileStr).Records
                    .GroupBy(x => x.Name)
                    .ToDictionary(key => key.FirstOrDefault().Name, value => value.FirstOrDefault().Value);

                // An English entry that is already present is kept. Errors are reported and leave
                // English absent.
                if (_languages != null && !_languages.ContainsKey(_fallbackLanguage))
                {
                    _languages.Add(_fallbackLanguage, englishTranslation);
                }
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
            }
        }

        public void CacheLanguageData()
        {
            foreach (var language in _languages)
            {
                var translationsTag = "translations-" + language.Key;

                // Each entry is emptied and re-added, which gives it a fresh 90-day expiry.
                if (Barrel.Current.Exists(translationsTag))
                {
                    Barrel.Current.Empty(translationsTag);
                }

                Barrel.Current.Add(translationsTag, language.Value, TimeSpan.FromDays(90));
            }

            foreach (var languageVersion in _languageVersions)
            {
                if (Barrel.Current.Exists(languageVersion.Key))
                {
                    Barrel.Current.Empty(languageVersion.Key);
                }

                Barrel.Current.Add(languageVersion.Key, languageVersion.Value, TimeSpan.FromDays(90));
            }
        }

        protected async Task<IDictionary<string, string>> GetLanguage(string cultureCode, bool refreshFromOnline = false)
        {
            var translationsTag = "translations-" + cultureCode;
            var translationsVersionTag = "translation-version-" + cultureCode;

            // The remote version is fetched only when connected; offline it is null.
            var remoteLanguageVersion = _connectivityService.IsConnected ? await GetTranslationsVersion() : null;
            var localLanguageVersion = Barrel.Current.Exists(translationsVersionTag) ? Barrel.Current.Get<string>(translationsVersionTag) : string.Empty;

            // Example: remote "12" and local "11" downloads the language and stores version "12".
            // Equal versions with cached translations use the cache. A failed version fetch (null)
            // differs from any stored non-null version, so the language is downloaded again while
            // online.
            if (remoteLanguageVersion != localLanguageVersion || !Barrel.Current.Exists(translationsTag))
            {
                if (_connectivityService.IsConnected)
                {
                    // If the download fails, control falls through to the cached copy below.
                    var translations = await GetLanguageFromRemote(cultureCode);

                    if (translations != null)
                    {
                        return SetTranslations(translationsTag, translationsVersionTag, translations, remoteLanguageVersion);
                    }
                }
            }

            if (Barrel.Current.Exists(translationsTag))
            {
                return Barrel.Current.Get<IDictionary<string, string>>(translationsTag);
            }

            // Reached only when neither a download nor a cached copy was available.
            _errorReportingService.ReportError(new Exception("Cannot download translations and no translations cached"));

            return null;
        }

        private IDictionary<string, string> SetTranslations(string translationsTag, string translationsVersionTag, IDictionary<string, string> translations, string remoteLanguageVersion)
        {
            try
            {
                // Existing entries are emptied before both the translations and their version are
                // added with a 90-day expiry.
                if (Barrel.Current.Exists(translationsTag))
                {
                    Barrel.Current.Empty(translationsTag);
                }

                if (Barrel.Current.Exists(translationsVersionTag))
                {
                    Barrel.Current.Empty(translationsVersionTag);
                }

                Barrel.Current.Add(translationsTag, translations, TimeSpan.FromDays(90));
                Barrel.Current.Add(translationsVersionTag, remoteLanguageVersion, TimeSpan.FromDays(90));

                return translations;
            }
            catch (Exception ex)
            {
                // A cache write failure is only reported. The downloaded translations are still
                // returned, though they may not be persisted.
                _errorReportingService.ReportError(ex);
            }
            return translations;
        }

        public async Task<IList<CultureInfo>> GetSupportedLanguages()
        {
            if (SupportedLanguages != null)
            {
                return SupportedLanguages;
            }

            try
            {
                using (HttpClient client = new HttpClient())
                {
                    var url = string.Format(_environment.TranslationApiBaseAddress, "languages.json");
                    using (var response = await client.GetAsync(url))
                    {
                        if (response.StatusCode != HttpStatusCode.OK)
                        {
                            _errorReportingService.ReportError(new Exception($"Status code {response.StatusCode} while getting available languages"));
                            return new List<CultureInfo>();
                        }
                        var data = await response.Content.ReadAsStringAsync();

                        var cultures = new List<CultureInfo>();

                        foreach (var languageInfo in JsonConvert.DeserializeObject<IList<LanguageInfo>>(data))
                        {
                            CultureInfo culture = null;

                            try
                            {
                                // useUserOverride is false, so the user's custom regional settings
                                // are not applied. An unknown locale is reported and skipped
                                // rather than failing the whole list.
                                culture = new CultureInfo(languageInfo.Locale, false);
                            }
                            catch (CultureNotFoundException nfException)
                            {
                                _errorReportingService.ReportError(nfException);
                            }

                            if (culture != null)
                            {
                                cultures.Add(culture);
                            }
                        }

                        SupportedLanguages = cultures;
                        return cultures;
                    }
                }
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
                return new List<CultureInfo>();
            }
        }
    }
}
