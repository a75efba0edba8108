/*
 * Code-behind for a compiled XAML page that builds its layout, then logs one analytics event.
 */
using Talteto.Shared.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReturnsPage : BasePage
    {
        public ReturnsPage()
        {
            InitializeComponent();
            // Runs once per constructed instance, not each time the page reappears.
            _analyticsService.LogEvent("ReturnsPage");
        }
    }
}
