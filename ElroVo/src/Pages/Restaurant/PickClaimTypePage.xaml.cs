/*
 * Builds this page's compiled XAML view, then logs one analytics event named after the page.
 */
using Talteto.Shared.Pages;
using Talteto.Shared.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace ElroVo.Pages.Restaurant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PickClaimTypePage : BasePage
    {
        public PickClaimTypePage()
        {
            InitializeComponent();
            // nameof ties the event name to the class name, so renaming the class changes it.
            _analyticsService.LogEvent(nameof(PickClaimTypePage));
        }
    }
}
