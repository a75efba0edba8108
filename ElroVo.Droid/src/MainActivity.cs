/*
 * Starts the app on Android. The launcher activity initialises Essentials and registers the
 * localization and keyboard services with DependencyService. It then initialises Forms and loads
 * App with the Android dependency mapper.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using ElroVo.Droid.Services;
using Talteto.Shared.i18n;
using Talteto.Shared.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace ElroVo.Droid
{
    /// <summary>
    /// The activity handles the listed configuration changes itself, so rotating or switching UI
    /// mode does not recreate it and rebuild the Forms app.
    /// </summary>
    [Activity(Label = "ElroVo", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize)]
    public class MainActivity : FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Xamarin.Essentials.Platform.Init(this, savedInstanceState);

            // AppContainer, TranslationService and TranslateExtension take it from DependencyService,
            // so it must be there before App is created.
            DependencyService.Register<ILocalizationService, LocalizationService>();
            DependencyService.Register<IForceKeyboardDismissalService, ForceKeyboardDismissalService>();

            // Forms.Init comes before LoadApplication because App builds Forms pages as soon as it
            // is constructed.
            Forms.Init(this, savedInstanceState);
            LoadApplication(new App(new DroidDependencyMapper()));
        }
    }
}
