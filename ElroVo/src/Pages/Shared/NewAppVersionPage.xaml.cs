/*
 * Shows a compiled XAML page and records an analytics event named after the page each time it is
 * constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Shared
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewAppVersionPage : Talteto.Shared.Pages.BasePage
    {
        public NewAppVersionPage()
        {
            // Builds the XAML-defined controls, so it runs before anything else in the
            // constructor.
            InitializeComponent();

            _analyticsService.LogEvent("NewAppVersionPage");
        }
    }
}
