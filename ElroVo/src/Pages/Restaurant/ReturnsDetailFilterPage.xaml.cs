/*
 * Code-behind for a XAML page that builds its layout and logs an analytics event each time it is
 * constructed.
 */
using Talteto.Shared.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReturnsDetailFilterPage : BasePage
    {
        public ReturnsDetailFilterPage()
        {
            InitializeComponent();

            // Runs once per new instance in the constructor, not each time the page reappears.
            _analyticsService.LogEvent("ReturnsDetailFilterPage");
        }
    }
}
