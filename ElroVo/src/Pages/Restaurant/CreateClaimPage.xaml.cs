/*
 * Code-behind for a XAML page that builds its layout and logs an analytics event on each
 * construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreateClaimPage : Talteto.Shared.Pages.BasePage
    {
        public CreateClaimPage()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so a page whose layout fails to load logs nothing.
            _analyticsService.LogEvent("CreateClaimPage");
        }
    }
}
