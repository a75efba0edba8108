/*
 * Builds the compiled XAML about page and logs one analytics event each time an instance is
 * constructed.
 */
using FFImageLoading.Forms;
using Talteto.Shared;
using Talteto.Shared.i18n;
using Talteto.Shared.Pages;
using Plugin.SimpleAudioPlayer;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Shared
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutPage : BasePage
    {
        public AboutPage()
        {
            InitializeComponent();

            // Runs in the constructor, not on appearing, so showing the same instance again logs
            // nothing more.
            _analyticsService.LogEvent("AboutPage");
        }
    }
}
