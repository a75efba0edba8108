/*
 * Drives the restaurant app end to end through a headless Android host: each test signs in through
 * the login page, answers the prompt on the text screen, and asserts on page models, settings,
 * services resolved from the app container, and the screen's text and transcript. The private
 * helpers build on each other. ToLogin resets the session, SignIn answers the user-name prompt,
 * and PickRestaurant taps a context and waits for whichever page the gates choose. Tests in the
 * "app" collection share one AppSession and run one after another, so tests that change
 * process-wide state restore it in finally blocks.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ElroVo.Droid;
using ElroVo.PageModels.Restaurant;
using ElroVo.PageModels.Shared;
using SkiaSharp;
using Talteto.Models.Enums;
using Talteto.Shared.i18n;
using Talteto.Shared.Interfaces;
using Talteto.Shared.PageModels;
using Talteto.Shared.Services.Interfaces;
using Xamarin.Forms.Platform.Android;
using Xunit;
using Settings = Talteto.Shared.Settings;

namespace ElroVo.Tests
{
    /// <summary>Start, sign-in, restaurant choice and its gates, onboarding, dashboard, documents, profile, language, about, Android head.</summary>
    [Collection("app")]
    public class CoreTests
    {
        const string Carla = "carla.visser@lorrevex.test"; // 1003: app not released in its store; 2001: a DC, not a restaurant
        /// <summary>
        /// The shared collection fixture, injected by xUnit; only its Dashboard helper is used
        /// here, to reach a restaurant's dashboard.
        /// </summary>
        readonly AppSession _app;
        public CoreTests(AppSession app) => _app = app;

        /// <summary>
        /// Shorthand for resolving a service or page model from the app's container, the same
        /// instances the running app uses.
        /// </summary>
        static T Resolve<T>() where T : class => AppContainer.Resolve<T>();

        /// <summary>Logs out and shows the login page, as after a logout.</summary>
        static LoginPageModel ToLogin()
        {
            // Logout runs on a pool task, and RunAndWait blocks until it ends, so the page switch
            // below starts from a signed-out session.
            HeadlessHost.RunAndWait(() => Task.Run(() => Resolve<ISessionService>().Logout(true)));
            HeadlessHost.Run(() => AppSession.App.SwitchTo<LoginPageModel>());
            return AppSession.WaitForPageModel<LoginPageModel>();
        }

        /// <summary>
        /// Leaves the caller wherever the sign-in lands: a context picker, an onboarding tour, a
        /// dashboard or the login page on refusal.
        /// </summary>
        static void SignIn(string user)
        {
            var login = ToLogin();
            AppSession.Tap(login.LoginCommand);
            // The headless screen marks an open prompt with "--- "; the answer is only sent once
            // the prompt is showing, and the screen text is the failure message if it never
            // appears.
            Assert.True(AppSession.WaitFor(() => HeadlessHost.Screen.Text.Contains("--- ")), HeadlessHost.Screen.Text);
            AppSession.Screen("answer " + user);
        }

        /// <summary>
        /// T is the page the caller expects the restaurant gates to open after the tap, such as the
        /// onboarding, the update screen or a not-available page; a wrong guess fails in
        /// WaitForPageModel.
        /// </summary>
        static T PickRestaurant<T>(string user, string restaurant) where T : class
        {
            SignIn(user);
            AppSession.WaitForPageModel<ContextPageModel>();
            AppSession.Screen("tap #" + restaurant);
            return AppSession.WaitForPageModel<T>();
        }

        static ProfilePageModel OpenProfile()
        {
            // The menu command takes the item as its parameter; the profile is reached only from a
            // dashboard page model, so callers must be on one.
            AppSession.Tap(AppSession.PageModel<DashboardPageModel>().MainNavigationCommand, MainMenuItem.Profile);
            var profile = AppSession.WaitForPageModel<ProfilePageModel>();
            // The page model appears before its data loads, so tests wait for ProfileData before
            // reading or editing it.
            Assert.True(AppSession.WaitFor(() => profile.ProfileData != null), HeadlessHost.Screen.Text);
            return profile;
        }

        /// <summary>
        /// Order matters: the locale is set first, then the flag that marks it as the user's
        /// choice, then translations are loaded for that culture and awaited, so the screen is
        /// translated before the helper returns.
        /// </summary>
        static void UseLanguage(string culture, bool chosen)
        {
            HeadlessHost.Run(() => Resolve<ILocalizationService>().SetLocale(new CultureInfo(culture)));
            Settings.LanguageSpecificallySelected = chosen;
            HeadlessHost.RunAndWait(() => Resolve<ITranslationService>().SetTranslationLanguage(culture));
        }

        [Fact]
        public void J01_a_signed_in_user_who_acknowledged_the_privacy_statement_restarts_onto_the_dashboard()
        {
            // Bob has one restaurant, so the sign-in opens it at once; he acknowledges the statement in the tour.
            SignIn(AppSession.Bob);
            // With the statement not yet acknowledged, the sign-in lands on the tour rather than
            // the dashboard.
            var onboarding = AppSession.WaitForPageModel<OnboardingPageModel>();
            // Setting GdprAccepted stands for ticking the checkbox; the accept command is tapped
            // only after it is set.
            onboarding.GdprAccepted = true;
            AppSession.Tap(onboarding.AcceptGdprCommand);
            // Waiting for both conditions ensures the acceptance call has finished and the tour
            // has moved on to its content page.
            Assert.True(AppSession.WaitFor(() => !onboarding.IsAcceptingGdpr && HeadlessHost.Screen.Text.Contains("Order with ease")), HeadlessHost.Screen.Text);
            AppSession.Tap(onboarding.CloseOnboardingCommand);
            AppSession.WaitForPageModel<DashboardPageModel>();
            // A fresh launch of the Android head must skip login and tour, because the session and
            // the acknowledgement are both stored.
            HeadlessHost.Launch<MainApplication, MainActivity>();
            AppSession.WaitForPageModel<DashboardPageModel>();
            Assert.Contains("#1002 - Amersfoort", HeadlessHost.Screen.Text);
        }

        [Fact]
        public void J02_an_unknown_user_name_is_refused()
        {
            SignIn("nobody@lorrevex.test");
            var login = AppSession.PageModel<LoginPageModel>();
            Assert.True(AppSession.WaitFor(() => !login.IsBusy), HeadlessHost.Screen.Text);
            // The same login page model instance means no navigation took place after the refused
            // name.
            Assert.Same(login, AppSession.PageModel<LoginPageModel>());
            // A refusal shows no dialog, and IsLoggedIn stays false.
            Assert.DoesNotContain("--- dialog", HeadlessHost.Screen.Text);
            Assert.False(Settings.IsLoggedIn);
        }

        [Fact]
        public void J03_contact_support_lists_the_desks_of_the_chosen_country_and_opens_phone_and_mail()
        {
            ToLogin();
            AppSession.Screen("tap CONTACT US");
            var contact = AppSession.WaitForPageModel<ContactPageModel>();
            Assert.True(AppSession.WaitFor(() => contact.HasData), HeadlessHost.Screen.Text);
            // Choosing a country narrows TaltetoLocations; here it must leave exactly one desk.
            HeadlessHost.Run(() => contact.SelectedTaltetoLocation = "Deutschland");
            Assert.Equal("Lorrevex Kundendienst", Assert.Single(contact.TaltetoLocations).Name);
            AppSession.Screen("tap +49 211 123456");
            AppSession.Screen("tap kundendienst@lorrevex.test");
            // The transcript records launched URIs, with the spaces of the displayed number
            // dropped: "+49 211 123456" becomes tel:+49211123456.
            Assert.Contains("[launch] tel:+49211123456", HeadlessHost.Screen.Transcript);
            Assert.Contains("[launch] mailto:kundendienst@lorrevex.test", HeadlessHost.Screen.Transcript);
        }

        [Fact]
        public void J04_switching_restaurant_from_the_profile_opens_its_dashboard_with_its_permissions()
        {
            // 1001 grants MIT.VIEWMIT; the assertions at the end check that switching drops it.
            _app.Dashboard(AppSession.Anna, "1001");
            Assert.True(Resolve<IPermissionService>().HasPermission("MIT.VIEWMIT"));
            AppSession.Tap(OpenProfile().SwitchContextCommand);
            AppSession.WaitForPageModel<ContextPageModel>();
            AppSession.Screen("tap #1002");
            // The tour comes first while the privacy statement is not acknowledged.
            Assert.True(AppSession.WaitFor(() => AppSession.PageModel<OnboardingPageModel>() != null || AppSession.PageModel<DashboardPageModel>() != null));
            // The page model may be null when the dashboard came first; the tour is then closed
            // only if it appeared.
            var onboarding = AppSession.PageModel<OnboardingPageModel>();
            if (onboarding != null) AppSession.Tap(onboarding.CloseOnboardingCommand);
            AppSession.WaitForPageModel<DashboardPageModel>();
            Assert.True(AppSession.WaitFor(() => HeadlessHost.Screen.Text.Contains("#1002 - Amersfoort")), HeadlessHost.Screen.Text);
            // The stored customer key follows the switch to the chosen restaurant.
            Assert.Equal("LORREVEXAM", Settings.CustKey);
            // The permissions of 1002 replace those of 1001.
            Assert.True(Resolve<IPermissionService>().HasPermission("CLAIM.VIEWCLAIMMENU"));
            Assert.False(Resolve<IPermissionService>().HasPermission("MIT.VIEWMIT"));
        }

        [Fact]
        public void J05_accepting_the_privacy_statement_is_recorded_and_opens_the_tour()
        {
            // Context 2001 opens the tour first, where the privacy statement is accepted.
            var onboarding = PickRestaurant<OnboardingPageModel>(Carla, "2001");
            AppSession.Screen("tap Read ›");
            // "Read ›" opens the statement in the browser, which the transcript records.
            Assert.Contains("[browser] http://127.0.0.1:5080/privacy", HeadlessHost.Screen.Transcript);
            AppSession.Screen("tap checkbox");
            Assert.True(onboarding.GdprAccepted);
            AppSession.Tap(onboarding.AcceptGdprCommand);
            Assert.True(AppSession.WaitFor(() => HeadlessHost.Screen.Text.Contains("Order with ease")), HeadlessHost.Screen.Text);
            var state = HeadlessHost.RunAndWait(() => Resolve<IGdprService>().GetGdprAcceptanceState());
            // A null HasToBeAcknowledged counts as still owed, so only an explicit false passes.
            Assert.False(state.HasToBeAcknowledged ?? true);
        }

        [Fact]
        public void J06_a_newer_major_version_shows_the_forced_update_screen()
        {
            // The variable stands in for the running app's version; environment variables are
            // process-wide, so the finally clears it to keep it from reaching later tests.
            Environment.SetEnvironmentVariable("ELROVO_VERSION", "0.9.0");
            try
            {
                var update = PickRestaurant<NewAppVersionPageModel>(AppSession.Anna, "1001");
                AppSession.Tap(update.OpenStoreCommand);
                // Any launch entry is enough; the store URI itself is not checked.
                Assert.True(AppSession.WaitFor(() => HeadlessHost.Screen.Transcript.Contains("[launch] ")), HeadlessHost.Screen.Text);
            }
            finally { Environment.SetEnvironmentVariable("ELROVO_VERSION", null); }
        }

        [Fact]
        public void J07_a_restaurant_whose_store_has_no_release_is_refused_and_logs_out()
        {
            // Context 1003 has no release in its store, so the gate shows this page instead of the
            // dashboard.
            var page = PickRestaurant<NotAvailableInStoreOrCountryPageModel>(Carla, "1003");
            // Repeated taps on the error image are what the next two asserts check: a sound is
            // played and the page's image changes.
            for (var i = 0; i < 23; i++) AppSession.Screen("tap img_error.png");
            Assert.Contains("[sound] played", HeadlessHost.Screen.Transcript);
            Assert.Equal("puppy.jpg", page.Image);
            // Logging out from this page must clear the stored sign-in.
            AppSession.Tap(page.LogoutCommand);
            AppSession.WaitForPageModel<LoginPageModel>();
            Assert.False(Settings.IsLoggedIn);
        }

        [Fact]
        public void J08_a_user_whose_context_is_not_a_restaurant_gets_not_available_and_logs_out()
        {
            var onboarding = PickRestaurant<OnboardingPageModel>(Carla, "2001");
            // The not-available page for a non-restaurant context appears only once the tour is
            // closed.
            AppSession.Tap(onboarding.CloseOnboardingCommand);
            var page = AppSession.WaitForPageModel<NotAvailablePageModel>();
            AppSession.Tap(page.LogoutCommand);
            AppSession.WaitForPageModel<LoginPageModel>();
            Assert.False(Settings.IsLoggedIn);
        }

        [Fact]
        public void J09_the_dashboard_counts_down_to_the_next_delivery_and_order_deadline()
        {
            _app.Dashboard(AppSession.Anna, "1001");
            var dashboard = AppSession.PageModel<DashboardPageModel>();
            Assert.True(AppSession.WaitFor(() => dashboard.HasDeliveryValidData && dashboard.HasOrderValidData), HeadlessHost.Screen.Text);
            // The order deadline is read once, and the wait below passes only when the value shown
            // drops below it.
            var order = dashboard.OrderTime;
            // The second argument to WaitFor bounds this wait, so the countdown must tick within
            // it.
            Assert.True(AppSession.WaitFor(() => dashboard.OrderTime < order, 5));
            Assert.Contains("NEXT DELIVERY", HeadlessHost.Screen.Text);
        }

        [Fact]
        public void J27_documents_are_searched_by_title_and_opened_in_the_browser()
        {
            _app.Dashboard(AppSession.Anna, "1001");
            AppSession.Tap(AppSession.PageModel<DashboardPageModel>().OpenDocumentsCommand);
            var documents = AppSession.WaitForPageModel<DocumentsPageModel>();
            // The seed holds two documents; the search must narrow them.
            Assert.True(AppSession.WaitFor(() => documents.Documents.Count == 2), HeadlessHost.Screen.Text);
            HeadlessHost.Run(() => documents.SearchText = "price");
            // Documents is a list of groups: the outer Single takes the only group, the inner one
            // the only document whose title matches "price".
            var found = Assert.Single(Assert.Single(documents.Documents));
            AppSession.Tap(documents.ItemSelectedCommand, found);
            Assert.Contains("[browser] http://127.0.0.1:5080/docs/prices-2025.pdf", HeadlessHost.Screen.Transcript);
        }

        [Fact]
        public void J30_the_profile_is_edited_and_gets_a_cropped_photo_from_a_typed_path()
        {
            _app.Dashboard(AppSession.Anna, "1001");
            var profile = OpenProfile();
            Assert.Contains("Anna Jansen", HeadlessHost.Screen.Text);
            HeadlessHost.Run(() => profile.ProfileData.MobilePhoneNumber = "+31 6 11112222");
            AppSession.Tap(profile.SaveCommand);
            Assert.True(AppSession.WaitFor(() => !profile.IsSaving));
            // Reading the profile back through the service checks that the edit reached storage,
            // not only the page model.
            var stored = HeadlessHost.RunAndWait(() => Resolve<IProfileService>().GetProfileInfo(true));
            Assert.Equal("+31 6 11112222", stored.MobilePhoneNumber);

            // A unique name in the temp folder keeps repeated runs from colliding.
            var photo = Path.Combine(Path.GetTempPath(), "elrovo-core-photo-" + Guid.NewGuid().ToString("N") + ".jpg");
            // A real 120 by 120 JPEG, encoded at quality 90, gives the picker and the cropping
            // page an image they can decode.
            using (var bitmap = new SKBitmap(120, 120))
            {
                bitmap.Erase(SKColors.Orange);
                using (var data = bitmap.Encode(SKEncodedImageFormat.Jpeg, 90)) File.WriteAllBytes(photo, data.ToArray());
            }
            AppSession.Tap(profile.ChoosePictureCommand);
            Assert.True(AppSession.WaitFor(() => HeadlessHost.Screen.Text.Contains("--- ")), HeadlessHost.Screen.Text);
            // The picker prompt is answered with the file path, as a user would type it.
            AppSession.Screen("answer " + photo);
            AppSession.WaitForPageModel<PhotoCroppingPageModel>();
            AppSession.Screen("tap OK");
            AppSession.WaitForPageModel<ProfilePageModel>();
            // ImageData is filled only after the crop is confirmed and the profile page is back.
            Assert.True(AppSession.WaitFor(() => !string.IsNullOrEmpty(profile.ProfileData?.ImageData)), HeadlessHost.Screen.Text);
        }

        [Fact]
        public void J31_choosing_a_language_translates_the_app()
        {
            _app.Dashboard(AppSession.Anna, "1001");
            try
            {
                AppSession.Tap(OpenProfile().SecondaryCommand);
                AppSession.Tap(AppSession.WaitForPageModel<SettingsPageModel>().LanguagePickerTappedCommand);
                var pick = AppSession.WaitForPageModel<PickLanguagePageModel>();
                Assert.True(AppSession.WaitFor(() => pick.AvailableCultures.Any(c => c.Name == "nl-NL")), HeadlessHost.Screen.Text);
                HeadlessHost.Run(() => pick.SelectedCulture = pick.AvailableCultures.First(c => c.Name == "nl-NL"));
                AppSession.Tap(pick.PickLanguageCommand);
                Assert.True(AppSession.WaitFor(() => HeadlessHost.Screen.Text.Contains("--- ")), HeadlessHost.Screen.Text);
                // The answer is the translated OK label, so it matches the alert whatever language
                // is active.
                AppSession.Screen("answer " + AppSession.App.GetTranslationForKey("picklanguage.alert.ok.label"));
                AppSession.WaitForPageModel<DashboardPageModel>();
                Assert.Equal("nl-NL", Settings.CurrentCulture);
                // After switching to nl-NL, this key translates to "Restaurant".
                Assert.Equal("Restaurant", AppSession.App.GetTranslationForKey("context.page.title.label"));

                // Reopened, the picker shows the language chosen, not the first one listed.
                UseLanguage("en-US", true);
                AppSession.Tap(OpenProfile().SecondaryCommand);
                AppSession.Tap(AppSession.WaitForPageModel<SettingsPageModel>().LanguagePickerTappedCommand);
                var reopened = AppSession.WaitForPageModel<PickLanguagePageModel>();
                Assert.True(AppSession.WaitFor(() => reopened.SelectedCulture?.Name == "en-US"), HeadlessHost.Screen.Text);
            }
            finally { UseLanguage("en-US", false); }
        }

        [Fact]
        public void J32_about_shows_the_app_version_and_opens_the_web_site()
        {
            _app.Dashboard(AppSession.Anna, "1001");
            AppSession.Tap(OpenProfile().PrimaryCommand);
            var about = AppSession.WaitForPageModel<AboutPageModel>();
            Assert.Contains("v" + Xamarin.Essentials.AppInfo.VersionString, HeadlessHost.Screen.Text);
            AppSession.Tap(about.OpenWebCommand);
            Assert.Contains("[browser] https://", HeadlessHost.Screen.Transcript);
        }

        [Fact]
        public void J35_the_android_head_keeps_the_chosen_locale_on_a_configuration_change()
        {
            // Checks that the Android head registered its own authenticator in the container and a
            // localization service in Xamarin.Forms' DependencyService.
            Assert.IsType<Talteto.Shared.Droid.Helpers.Authenticator>(Resolve<IAuthenticator>());
            Assert.NotNull(Xamarin.Forms.DependencyService.Get<ILocalizationService>());
            var culture = Settings.CurrentCulture;
            try
            {
                Settings.CurrentCulture = "nl-NL";
                // The Java format locale is set away from the stored culture, so the configuration
                // change has to restore it.
                Java.Util.Locale.SetDefault(Java.Util.Locale.Category.Format, new Java.Util.Locale("en", "US"));
                HeadlessHost.Run(() => HeadlessHost.Application.OnConfigurationChanged(new Android.Content.Res.Configuration()));
                // Java's Locale.toString joins language and country with an underscore, so nl-NL
                // reads nl_NL.
                Assert.Equal("nl_NL", Java.Util.Locale.GetDefault(Java.Util.Locale.Category.Format).ToString());
            }
            finally { Settings.CurrentCulture = culture; }
        }

        [Theory]
        [InlineData("1.0.0", false)] // same major as the release 1.4.0
        [InlineData("1.9.9", false)] // a newer minor of the same major is no update
        [InlineData("0.9.9", true)]
        public void Version_gate_compares_the_major_version_only(string appVersion, bool update)
        {
            _app.Dashboard(AppSession.Anna, "1001");
            // 0.9.9 has major 0, below the release's major 1, so an update is found; 1.0.0 and
            // 1.9.9 share major 1 and are not.
            var found = HeadlessHost.RunAndWait(() => Resolve<IContextService>().IsNewMajorVersionAvailable("ELROVO", new Version(appVersion), "GA"));
            Assert.Equal(update, found);
        }

        [Theory]
        [InlineData("NL.LORREVEX", true)]
        [InlineData("BE.LORREVEXBE", false)] // released as "N"
        [InlineData("DE.UNKNOWN", false)]    // no release at all
        public void Store_and_country_gate_needs_a_Y_release(string deployKey, bool available)
        {
            _app.Dashboard(AppSession.Anna, "1001");
            // Only a release marked "Y" for the deploy key opens the app; "N" and no release both
            // give false.
            Assert.Equal(available, HeadlessHost.RunAndWait(() => Resolve<IContextService>().AppIsAvailableForStoreAndCountry("ELROVO", deployKey, "GA")));
        }

        [Fact]
        public void Logging_out_keeps_the_chosen_language()
        {
            _app.Dashboard(AppSession.Anna, "1001");
            try
            {
                // Marks nl-NL as chosen, so the logout below must leave both the culture and the
                // flag set.
                UseLanguage("nl-NL", true);
                AppSession.Tap(OpenProfile().LogoutCommand);
                AppSession.WaitForPageModel<LoginPageModel>();
                Assert.False(Settings.IsLoggedIn);
                Assert.Equal("nl-NL", Settings.CurrentCulture);
                Assert.True(Settings.LanguageSpecificallySelected);
            }
            finally { UseLanguage("en-US", false); }
        }

        [Fact]
        public void A_language_the_server_has_no_translations_for_falls_back_to_the_embedded_english()
        {
            _app.Dashboard(AppSession.Anna, "1001");
            var translations = Resolve<ITranslationService>();
            // False means the server has no translations for de-DE; lookups in that culture then
            // return the embedded English text.
            Assert.False(HeadlessHost.RunAndWait(() => translations.SetTranslationLanguage("de-DE")));
            Assert.Equal("About", translations.GetTranslationForKey("about.page.title.label", "de-DE"));
            Assert.Equal("Context", translations.GetTranslationForKey("context.page.title.label", "de-DE"));
        }
    }
}
