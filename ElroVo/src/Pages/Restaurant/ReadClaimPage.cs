/*
 * A XAML-compiled page that builds its UI and logs one analytics event for each instance it
 * constructs.
 */
using System.Reactive.Linq;
using Talteto.Shared.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReadClaimPage : BasePage
    {
        public ReadClaimPage()
        {
            InitializeComponent();
            // This runs after InitializeComponent, on every construction, so creating the page
            // again logs the event again.
            _analyticsService.LogEvent("ReadClaimPage");
        }
    }
}
