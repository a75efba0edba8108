/*
 * Logs an analytics event with the page name when the page is created, and advances the onboarding
 * carousel one step on each next tap.
 */
using Talteto.Shared;
using Talteto.Shared.Pages;

namespace ElroVo.Pages.Restaurant.DeliveryCheck
{
    public partial class DeliveryOnboardingPage : BasePage
    {
        public DeliveryOnboardingPage()
        {
            InitializeComponent();
            _analyticsService.LogEvent(nameof(DeliveryOnboardingPage));
        }
        public void Handle_NextClicked(object sender, System.EventArgs e)
        {
            if (TheCarousel is null) return;

            // The pre-increment writes the new position back before scrolling, so position 0
            // becomes 1.
            TheCarousel.ScrollTo(++TheCarousel.Position);
        }
    }
}
