using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace Talteto.Shared.Services.Interfaces
{
    public interface ITranslationService
    {
        /// <summary>
        /// Synchronous, and the culture code is passed on every call. SetTranslationLanguage, by
        /// contrast, is async and reports whether the culture is supported.
        /// </summary>
        string GetTranslationForKey(string key, string cultureCode);

        /// <summary>
        /// Sets the 18n language for the app to be used in the DependencyService
        /// </summary>
        /// <param name="cultureCode">Culture code.</param>
        /// <returns>whether the culture languge is supported by the app</returns>
        Task<bool> SetTranslationLanguage(string cultureCode);

        /// <summary>
        /// Get all currently supported languages from the translation service
        /// </summary>
        /// <returns>List of culture info objects</returns>
        Task<IList<CultureInfo>> GetSupportedLanguages();

        /// <summary>
        /// Returns void, so callers cannot await the caching.
        /// </summary>
        void CacheLanguageData();
    }
}
