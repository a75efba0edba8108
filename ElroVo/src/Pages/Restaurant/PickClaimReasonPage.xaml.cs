/*
 * Code-behind for a XAML page that builds its markup and logs one analytics event when
 * constructed.
 */
using Talteto.Shared.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PickClaimReasonPage : BasePage
    {
        public PickClaimReasonPage()
        {
            InitializeComponent();
            // The event name comes from nameof, so renaming the class changes the logged name.
            _analyticsService.LogEvent($"{nameof(PickClaimReasonPage)}");
        }
    }
}
