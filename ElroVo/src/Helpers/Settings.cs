using Xamarin.Essentials;

namespace ElroVo.Helpers
{
    /// <summary>
    /// The app's own settings, kept in the same Preferences store as Talteto.Shared.Settings
    /// (LastEnvironment apart) and keyed by property name in the same way.
    /// </summary>
    public static class Settings
    {
        // The environment of the last session is kept apart, so a logout (which clears the
        // preferences) does not make the next start look like a change of environment.
        const string SurvivesLogout = "elrovo.environment";

        public static string LastEnvironment
        {
            get => Preferences.Get(nameof(LastEnvironment), string.Empty, SurvivesLogout);
            set => Preferences.Set(nameof(LastEnvironment), value, SurvivesLogout);
        }

        public static bool IsOnboardingShown
        {
            get => Preferences.Get(nameof(IsOnboardingShown), false);
            set => Preferences.Set(nameof(IsOnboardingShown), value);
        }

        /// <summary>
        /// Whether the onboarding is to be shown at all; true until stored otherwise, so a fresh
        /// install shows it once.
        /// </summary>
        public static bool IsOnboardingShownSet
        {
            get => Preferences.Get(nameof(IsOnboardingShownSet), true);
            set => Preferences.Set(nameof(IsOnboardingShownSet), value);
        }

        public static bool IsDeliveryCheckOnboardingShown
        {
            get => Preferences.Get(nameof(IsDeliveryCheckOnboardingShown), false);
            set => Preferences.Set(nameof(IsDeliveryCheckOnboardingShown), value);
        }

        public static string GivenName
        {
            get => Preferences.Get(nameof(GivenName), string.Empty);
            set => Preferences.Set(nameof(GivenName), value);
        }
    }
}
