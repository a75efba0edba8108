/*
 * Resolves shared services from the FreshMvvm container and the status bar from the Xamarin
 * DependencyService, then hides the navigation bar and turns on the iOS safe area when the page is
 * built. Derived pages reach the services through protected fields and can switch the safe area,
 * which is mirrored in the bindable UsesSafeAreas property. The back button first hides an overlay
 * on a BasePageModel binding context and only then falls back to the default navigation.
 */
using System.ComponentModel;
using FormsToolkit;
using FreshMvvm;
using Talteto.Shared.Extensions;
using Talteto.Shared.Interfaces;
using Talteto.Shared.PageModels;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Services.Shared.Interfaces;
using Xamarin.Forms;
using PlatformSpecifics = Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page;
using PlatformConfiguration = Xamarin.Forms.PlatformConfiguration;

namespace Talteto.Shared.Pages
{
    public class BasePage : ContentPage
    {
        #region Instance Fields

        protected readonly IFirebaseAnalyticsService _analyticsService;
        protected readonly ITrackerService _trackerService;
        protected readonly IErrorReportingService _reportService;
        /// <summary>
        /// Null when no IStatusBar is registered for the platform; SetUseSafeArea then leaves
        /// UsesSafeAreas unchanged.
        /// </summary>
        protected IStatusBar _statusBar;

        #endregion

        #region Instance Properties

        private bool _usesSafeAreas;
        public bool UsesSafeAreas
        {
            get
            {
                return _usesSafeAreas;
            }
            set
            {
                // Equal values return early so PropertyChanged fires only on a real change and
                // bindings are not re-evaluated needlessly.
                if (_usesSafeAreas == value)
                {
                    return;
                }

                _usesSafeAreas = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region Constructors

        public BasePage()
        {
            _trackerService = FreshIOC.Container.Resolve<ITrackerService>();
            _analyticsService = FreshIOC.Container.Resolve<IFirebaseAnalyticsService>();
            _reportService = FreshIOC.Container.Resolve<IErrorReportingService>();
            _statusBar = DependencyService.Get<IStatusBar>();

            PlatformSpecifics.SetUseSafeArea(On<PlatformConfiguration.iOS>(), true);
            NavigationPage.SetHasNavigationBar(this, false);
            PlatformSpecifics.SetUseSafeArea(On<PlatformConfiguration.iOS>(), true);
            SetUseSafeArea(true);
        }

        #endregion

        #region Instance Methods

        /// <summary>
        /// Sets UseSafeArea for Page in iOS
        /// </summary>
        /// <param name="useSafeArea"></param>
        protected void SetUseSafeArea(bool useSafeArea)
        {
            PlatformSpecifics.SetUseSafeArea(On<PlatformConfiguration.iOS>(), useSafeArea);

            // UsesSafeAreas only follows the platform setting when a status bar service exists, so
            // without one it keeps its previous value.
            if (_statusBar != null)
            {
                UsesSafeAreas = useSafeArea;
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Any binding context that is not a BasePageModel, or a model whose overlay is hidden,
            // falls through to the default back behaviour.
            BasePageModel basePageModel = BindingContext as BasePageModel;

            if (basePageModel != null)
            {
                if (basePageModel.IsOverlayVisible)
                {
                    basePageModel.IsOverlayVisible = false;

                    // Returning true consumes the press, so back closes the overlay and the page
                    // stays on screen.
                    return true;
                }
            }

            return base.OnBackButtonPressed();
        }

        #endregion
    }
}
