/*
 * Static accessors for values kept on the device through the Xamarin.Essentials Preferences store,
 * holding tokens, keys, identifiers, the chosen culture and a language flag. Each property reads
 * and writes under a key equal to its own name. Values therefore survive restarts, and every
 * caller sees the same value.
 */
using Xamarin.Essentials;

namespace Talteto.Shared
{
    public static class Settings
    {
        /// <summary>
        /// The storage key comes from nameof. Renaming a property changes its key, so values saved
        /// under the old name are no longer read.
        /// </summary>
        public static string AuthToken
        {
            get => Preferences.Get(nameof(AuthToken), string.Empty);
            set => Preferences.Set(nameof(AuthToken), value);
        }

        public static string CurrentCulture
        {
            // Falls back to "en-US" until a culture has been stored.
            get => Preferences.Get(nameof(CurrentCulture), "en-US");
            set => Preferences.Set(nameof(CurrentCulture), value);
        }

        public static bool LanguageSpecificallySelected
        {
            get => Preferences.Get(nameof(LanguageSpecificallySelected), false);
            set => Preferences.Set(nameof(LanguageSpecificallySelected), value);
        }

        /// <summary>
        /// Computed from UserId alone: any UserId with a non-whitespace character counts as logged
        /// in. An empty or whitespace-only UserId makes this false, and the tokens play no part.
        /// </summary>
        public static bool IsLoggedIn => !string.IsNullOrWhiteSpace(UserId);

        public static string UserId
        {
            get => Preferences.Get(nameof(UserId), string.Empty);
            set => Preferences.Set(nameof(UserId), value);
        }

        public static string ContextToken
        {
            get => Preferences.Get(nameof(ContextToken), string.Empty);
            set => Preferences.Set(nameof(ContextToken), value);
        }

        public static string TaltetoToken
        {
            get => Preferences.Get(nameof(TaltetoToken), string.Empty);
            set => Preferences.Set(nameof(TaltetoToken), value);
        }

        public static string Privileges
        {
            get => Preferences.Get(nameof(Privileges), string.Empty);
            set => Preferences.Set(nameof(Privileges), value);
        }

        public static string CustKey
        {
            get => Preferences.Get(nameof(CustKey), string.Empty);
            set => Preferences.Set(nameof(CustKey), value);
        }

        public static string LdeKey
        {
            get => Preferences.Get(nameof(LdeKey), string.Empty);
            set => Preferences.Set(nameof(LdeKey), value);
        }

        public static string DisplayableId
        {
            get => Preferences.Get(nameof(DisplayableId), string.Empty);
            set => Preferences.Set(nameof(DisplayableId), value);
        }
    }
}
