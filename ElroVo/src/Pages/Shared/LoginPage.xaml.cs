/*
 * Shows the login screen: it logs a page-view event when built and, on first appearance, starts an
 * endless animation that swells and turns the Background element, then reverses it. Back handling
 * depends on login state.
 */
using System.Threading.Tasks;
using Talteto.Shared;
using Talteto.Shared.Pages;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace ElroVo.Pages.Shared
{
    public partial class LoginPage : BasePage
    {
        /// <summary>
        /// Stops the offset and animation being set up again when the page reappears.
        /// </summary>
        bool _animationInitialized;

        public LoginPage()
        {
            InitializeComponent();

            _analyticsService.LogEvent("LoginPage");

            On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(false);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (!_animationInitialized)
            {
                // Half the screen height in device-independent units, e.g. 2400 px at density 3
                // gives 400.
                Background.TranslationX = DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density / 2;
                Background.TranslationY = DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density / 2;

                Task.Run(() =>
                {
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        var parentAnimation = new Animation();
                        var animation1 = new Animation(v => Background.Scale = v, 3.5, 3.78);
                        var animation2 = new Animation(v => Background.Rotation = v, 0, 30);
                        var animation3 = new Animation(v => Background.Scale = v, 3.78, 3.5);
                        var animation4 = new Animation(v => Background.Rotation = v, 30, 0);

                        // First half scales 3.5 to 3.78 and turns 0 to 30 degrees; second half
                        // undoes both, so each 50-second repeat joins smoothly.
                        parentAnimation.Add(0, 0.5, animation1);
                        parentAnimation.Add(0, 0.5, animation2);

                        parentAnimation.Add(0.5, 1, animation3);
                        parentAnimation.Add(0.5, 1, animation4);

                        parentAnimation.Commit(this, "ChildAnimations", 16, 50000, repeat: () => true);
                    });
                });

                _animationInitialized = true;
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // When logged out, returns false without calling the base handler.
            return Settings.IsLoggedIn && base.OnBackButtonPressed();
        }
    }
}
