/*
 * A page whose constructor loads its compiled XAML and then logs an analytics event named after
 * the page.
 */
using Talteto.Shared.Pages;
using Talteto.Shared.ViewModels;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PickClaimDeliveryPage : BasePage
    {
        #region Constructors

        public PickClaimDeliveryPage()
        {
            InitializeComponent();
            // This runs once per page instance, not each time the page is shown.
            _analyticsService.LogEvent("PickClaimDeliveryPage");
        }

        #endregion
    }
}
