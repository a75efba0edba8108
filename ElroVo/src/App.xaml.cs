/*
 * Boots the Xamarin.Forms application and decides which page the user lands on. The constructor
 * builds the dependency container through AppContainer.Build, keeps the resolved services in
 * readonly fields, and then calls SetInitialPage. SetInitialPage logs out and shows login unless a
 * stored login exists for the same environment; otherwise it routes through GDPR onboarding or
 * SwitchToAuthenticatedPage. Every page change goes through SwitchTo, which replaces MainPage on
 * the main thread. The lifecycle overrides attach and detach the connectivity handler and
 * broadcast a "ConnectivityChanged" message saying whether internet access is available.
 */
using System;
using System.Net.Http;
using Newtonsoft.Json;
using Xamarin.Forms.Xaml;
using ElroVo.PageModels;
using ElroVo.PageModels.Shared;
using ElroVo.PageModels.Restaurant;
using Xamarin.Forms;
using FreshMvvm;
using PhoneNumbers;
using MonkeyCache.FileStore;
using Talteto.Shared;
using Talteto.Shared.Interfaces;
using System.Threading.Tasks;
using System.Globalization;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Styles;
using Talteto.Shared.i18n;
using Talteto.Shared.Controls;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using FormsToolkit;
using Xamarin.Essentials;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Talteto.Shared.Services.Shared.Interfaces;
using Talteto.Models.Enums;

namespace ElroVo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Xamarin.Forms.Application
    {
        /// <summary>
        /// Navigation name given to every TaltetoNavigationPage that SwitchTo creates when
        /// hasNavigation is true.
        /// </summary>
        private const string NavigationName = "MRMNavigation";

        private readonly IErrorReportingService _errorReportingService;
        private readonly ILocalizationService _localizationService;
        private readonly IContextService _contextService;
        private readonly IGdprService _gdprService;
        private readonly IPermissionService _permissionService;
        private readonly ITranslationService _translationService;
        private readonly IFirebaseAnalyticsService _analyticsService;
        private readonly ITaltetoEnvironment _taltetoEnvironment;

        private PhoneNumberUtil _phoneNumberUtil;
        public PhoneNumberUtil PhoneNumbers
        {
            get => _phoneNumberUtil;
            set
            {
                // Property change is raised only when Equals reports a different value, so
                // assigning the same instance again sends no notification.
                if (Equals(_phoneNumberUtil, value))
                    return;
                _phoneNumberUtil = value;
                OnPropertyChanged();
            }
        }

        public App(DependencyMapper mapper)
        {
            // MonkeyCache needs its application id before Barrel is first used, so it is set
            // before the container is built and any service is resolved.
            Barrel.ApplicationId = "elrovo";

            // Build must run before any Resolve call, because every field below comes from the
            // registrations it makes.
            AppContainer.Build(mapper);
            _errorReportingService = AppContainer.Resolve<IErrorReportingService>();
            _localizationService = AppContainer.Resolve<ILocalizationService>();
            _contextService = AppContainer.Resolve<IContextService>();
            _gdprService = AppContainer.Resolve<IGdprService>();
            _permissionService = AppContainer.Resolve<IPermissionService>();
            _translationService = AppContainer.Resolve<ITranslationService>();
            _analyticsService = AppContainer.Resolve<IFirebaseAnalyticsService>();

            InitializeComponent();

            On<iOS>().SetHandleControlUpdatesOnMainThread(true);

            // This is the instance Build deserialized from the embedded environment.json and
            // registered.
            _taltetoEnvironment = AppContainer.Resolve<ITaltetoEnvironment>();

            PhoneNumbers = PhoneNumberUtil.GetInstance();

            VersionTracking.Track();

            AppContainer.Resolve<ITrackerService>().Init(_taltetoEnvironment.GoogleTrackingId);

            // Runs last because it reads the fields set above, in particular _taltetoEnvironment,
            // _contextService and _gdprService.
            SetInitialPage();
        }

        /// <summary>
        /// Sends Settings.DisplayableId as the user id to App Center and Firebase, and sets
        /// customer properties only when both CustKey and LdeKey are non-empty. Any exception is
        /// swallowed, so an analytics failure never stops SwitchToAuthenticatedPage from
        /// navigating.
        /// </summary>
        internal void SetAnalyticsUser()
        {
            // App Center User ID
            try
            {
                AppCenter.SetUserId(Settings.DisplayableId);

                // Firebase Analytics
                _analyticsService.SetUserId(Settings.DisplayableId);

                if (!string.IsNullOrEmpty(Settings.CustKey) && !string.IsNullOrEmpty(Settings.LdeKey))
                {
                    _analyticsService.SetUserProperties(Settings.CustKey, Settings.LdeKey);
                }
            }
            catch { }
        }

        private void SetInitialPage()
        {
            // A login stored under another environment is treated as logged out. For example, with
            // a stored key A and a current key B, the user is logged out, B is saved, and the next
            // start compares against B.
            if (!Settings.IsLoggedIn || _taltetoEnvironment.TaltetoEnvironmentKey != Helpers.Settings.LastEnvironment)
            {
                AppContainer.Resolve<ISessionService>().Logout(clearLocalStorage: true);
                Helpers.Settings.LastEnvironment = _taltetoEnvironment.TaltetoEnvironmentKey;
                SwitchTo<LoginPageModel>();
            }
            else if (_contextService.HasContext)
            {
                try
                {
                    // Task.Run(...).Result blocks this thread until the GDPR state arrives; a
                    // failure surfaces as an exception that is caught below and sends the user to
                    // login.
                    var gdprState = Task.Run(() => _gdprService.GetGdprAcceptanceState()).Result;
                    if (gdprState != null)
                    {
                        // Acknowledgement is needed only when HasToBeAcknowledged is true (null
                        // counts as false) and both the deploy and release keys are non-empty.
                        var hasGdprAck = (gdprState.HasToBeAcknowledged ?? false) &&
                                         !string.IsNullOrEmpty(gdprState.DeployKey) &&
                                         !string.IsNullOrEmpty(gdprState.ReleaseKey);
                        // && binds tighter than ||, so onboarding shows when the onboarding flag
                        // was set to false, or when acknowledgement is needed. A flag that was
                        // never set, with hasGdprAck false, goes to the else branch.
                        if (Helpers.Settings.IsOnboardingShownSet && !Helpers.Settings.IsOnboardingShown || hasGdprAck)
                        {
                            SwitchTo<OnboardingPageModel>(initData: gdprState);
                        }
                        else
                        {
                            // hasGdprAck is always false in this branch, so this stores true and
                            // marks onboarding as shown.
                            Helpers.Settings.IsOnboardingShown = !hasGdprAck;
                            SwitchToAuthenticatedPage();
                        }
                    }
                    else
                    {
                        SwitchToAuthenticatedPage();
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while checking consent falls back to login, clearing the local
                    // storage.
                    _errorReportingService.ReportError(ex);
                    AppContainer.Resolve<ISessionService>().Logout(clearLocalStorage: true);
                    Helpers.Settings.LastEnvironment = _taltetoEnvironment.TaltetoEnvironmentKey;
                    SwitchTo<LoginPageModel>();
                }
            }
            else
            {
                // A login with no context gets the same reset as the logged-out branch.
                AppContainer.Resolve<ISessionService>().Logout(clearLocalStorage: true);
                Helpers.Settings.LastEnvironment = _taltetoEnvironment.TaltetoEnvironmentKey;
                SwitchTo<LoginPageModel>();
            }
        }


        public void SwitchToContextPicker()
        {
            SwitchTo<ContextPageModel>();
        }

        /// <summary>
        /// Resolves the page model through FreshMvvm and replaces Current.MainPage. With
        /// hasNavigation the page is wrapped in a TaltetoNavigationPage; without it the page has no
        /// navigation stack. The work is posted to the main thread, so callers on background
        /// threads can use it.
        /// </summary>
        public void SwitchTo<T>(bool hasNavigation = true, object initData = null) where T : BasePageModel
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (hasNavigation)
                {
                    var pageModel = FreshPageModelResolver.ResolvePageModel<T>(initData);
                    Current.MainPage = new TaltetoNavigationPage(pageModel, NavigationName);
                }
                else
                {
                    Current.MainPage = FreshPageModelResolver.ResolvePageModel<T>(initData);
                }
            });
        }
       
        public void SwitchToAuthenticatedPage()
        {
            // Does nothing when not logged in; no page change happens.
            if (Settings.IsLoggedIn == false) return;

            // Blocks on the "GA" major-version check. When it returns true, the user is sent to
            // NewAppVersionPageModel without navigation, and the analytics and context steps are
            // skipped.
            var isNewMajorVersionAvailable = Task.Run(() => _contextService.IsNewMajorVersionAvailable(
                                                                appIdentifier: _taltetoEnvironment.ContextNativeAppIdentifier, 
                                                                appCurrentVersion: AppInfo.Version, 
                                                                appState: "GA")).Result;
            if (isNewMajorVersionAvailable)
            {
                SwitchTo<NewAppVersionPageModel>(false);
                return;
            }

            (Xamarin.Forms.Application.Current as App)?.SetAnalyticsUser();
            // No context leads to the context picker, UserType.Cust to the dashboard, and any
            // other user type to NotAvailablePageModel without navigation.
            if (_contextService.HasContext == false)
                SwitchToContextPicker();
            else
            {
                if (_contextService.GetCurrentContext().UserType == UserType.Cust)
                    SwitchTo<DashboardPageModel>();
                else
                    SwitchTo<NotAvailablePageModel>(false);
            }
        }

        void ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            // Sends true only for full Internet access; constrained, local or no access all send
            // false.
            MessagingService.Current.SendMessage("ConnectivityChanged", e.NetworkAccess == NetworkAccess.Internet);
        }

        protected override void OnStart()
        {
            try
            {
                // A culture name that CultureInfo rejects throws here and is reported by the
                // catch, which also skips the App Center start and the connectivity subscription.
                SetCulture();

                if (_taltetoEnvironment != null)
                {
                    // Handle when your app starts
                    AppCenter.Start(_taltetoEnvironment.AppCenterKeys, typeof(Analytics), typeof(Crashes));
                }

                Connectivity.ConnectivityChanged += ConnectivityChanged;
                // The current state is broadcast at once so subscribers know it before the first
                // change event.
                MessagingService.Current.SendMessage("ConnectivityChanged", Connectivity.NetworkAccess == NetworkAccess.Internet);
            }
            catch (Exception e)
            {
                _errorReportingService.ReportError(e);
            }
        }

        protected override void OnSleep()
        {
            try
            {
                // Handle when your app sleeps
                Connectivity.ConnectivityChanged -= ConnectivityChanged;
            }
            catch (Exception e)
            {
                _errorReportingService.ReportError(e);
            }
        }

        protected override void OnResume()
        {
            try
            {
                Connectivity.ConnectivityChanged += ConnectivityChanged;
                // Changes made while asleep were not observed, so the current state is broadcast
                // again.
                MessagingService.Current
                                .SendMessage("ConnectivityChanged", Connectivity.NetworkAccess == NetworkAccess.Internet);
            }
            catch (Exception e)
            {
                _errorReportingService.ReportError(e);
            }
        }

        void SetCulture()
        {
            // A blank stored culture leaves the locale unchanged.
            if (!string.IsNullOrWhiteSpace(Settings.CurrentCulture))
            {
                var ci = new CultureInfo(Settings.CurrentCulture);
                _localizationService.SetLocale(ci);
            }
        }

        public string GetTranslationForKey(string key)
        {
            var translation = _translationService.GetTranslationForKey(key, Settings.CurrentCulture);
            // Falls back to the key itself when the translation is null or empty, so the UI shows
            // the key instead of nothing.
            return string.IsNullOrEmpty(translation) ? key : translation;
        }
    }
}
