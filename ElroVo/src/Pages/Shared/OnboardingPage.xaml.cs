/*
 * Runs the animated onboarding screen, using offsets in device-independent units taken from the
 * main display. The constructor places the dashboard and hides the buttons below the screen. A
 * "GdprAccepted" message calls AcceptedGdpr, which moves the consent elements away and shows the
 * carousel. The carousel handlers step through the items and show the done button in place of the
 * navigation buttons on the last one.
 */
using FormsToolkit;
using Talteto.Shared.Arguments;
using Xamarin.Forms;
using Xamarin.Essentials;
using System.Threading.Tasks;
using Talteto.Shared.Pages;

namespace ElroVo.Pages.Shared
{
    public partial class OnboardingPage : BasePage
    {
        /// <summary>
        /// Dividing pixels by density gives device-independent units, e.g. 1080 px at density 3
        /// gives 360.
        /// </summary>
        double _offScreenX = DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density;
        double _offScreenY = DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density;
        double _originalX;
        bool _alreadyAccepted;

        public OnboardingPage()
        {
            InitializeComponent();

            _analyticsService.LogEvent("OnboardingPage");

            // The dashboard's resting X is 40% of the screen width: 360 / 100 * 40 = 144.
            _originalX = (_offScreenX / 100) * 40;

            OnboardingDashboard.TranslateTo(_originalX, 0, 0);

            // A zero duration moves the buttons at once, so they start off-screen until needed.
            NavigationButtons.TranslateTo(0, _offScreenY, 0);
            OnboardingDoneButton.TranslateTo(0, _offScreenY, 0);

            MessagingService.Current.Subscribe(
                "GdprAccepted",
                 service =>
                 {
                     AcceptedGdpr();
                 });
        }

        public async void AcceptedGdpr()
        {
            if (!_alreadyAccepted)
            {
                // Both phases are awaited, so the carousel appears only after the consent elements
                // have left.
                await Task.WhenAll(
                 GdprAcceptButton.FadeTo(0, 500, Easing.CubicInOut),
                  GdprAcceptButton.TranslateTo(0, _offScreenY, 500, Easing.CubicInOut),
                  GdprText.TranslateTo(-_offScreenX, 0, 500, Easing.CubicInOut),
                  OnboardingDashboard.TranslateTo(_offScreenX, 0, 500, Easing.CubicInOut));

                CarouselContainer.IsVisible = true;

                await Task.WhenAll(
                    NavigationButtons.TranslateTo(0, 0, 500, Easing.CubicInOut),
                    CarouselContainer.FadeTo(1, 500, Easing.CubicInOut));

                _alreadyAccepted = true;
            }
        }

        public void Handle_CheckedChanged(object sender, CheckedEventArgs e)
        {
            if (GdprCheck.IsChecked)
            {
                // These two animations run together without being awaited, and both keep X at
                // _originalX: checked lifts the dashboard 20 units with a -2 degree tilt, and
                // unchecked undoes both.
                OnboardingDashboard.TranslateTo(_originalX, -20, 300, Easing.SpringOut);
                OnboardingDashboard.RotateTo(-2, 300, Easing.SpringOut);
            }
            else
            {
                OnboardingDashboard.RotateTo(0, 300, Easing.SpringOut);
                OnboardingDashboard.TranslateTo(_originalX, 0, 300, Easing.SpringOut);
            }
        }

        public void Handle_NextClicked(object sender, System.EventArgs e)
        {
            // The position advances only before the last item, and ItemsSource must be an IList.
            if (Carousel.Position < (Carousel.ItemsSource as System.Collections.IList).Count - 1)
            {
                Carousel.Position += 1;
            }
        }

        public void Handle_PositionSelected(object sender, PositionChangedEventArgs e)
        {
            // The last item swaps the navigation buttons for the done button, and any other
            // position swaps them back.
            if ((Carousel.ItemsSource as System.Collections.IList).Count - 1 == e.CurrentPosition)
            {
                NavigationButtons.TranslateTo(0, _offScreenY, 300, Easing.CubicInOut);
                OnboardingDoneButton.TranslateTo(0, 0, 300, Easing.CubicInOut);
            }
            else
            {
                NavigationButtons.TranslateTo(0, 0, 300, Easing.CubicInOut);
                OnboardingDoneButton.TranslateTo(0, _offScreenY, 300, Easing.CubicInOut);
            }
        }
    }
}
