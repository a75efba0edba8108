/*
 * Code-behind for a Xamarin.Forms page that loads its compiled XAML layout and records an
 * analytics event when constructed.
 */
using ElroVo.Controls;
using ElroVo.ViewModels.MIT;
using Talteto.Shared;
using Talteto.Shared.Pages;
using Talteto.Shared.Controls;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;

namespace ElroVo.Pages.MIT
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecentCountListsPage : BasePage
    {
        public RecentCountListsPage()
        {
            InitializeComponent();
            // Logs once per page instance, using the page's class name as the event name, rather
            // than each time the page appears.
            _analyticsService.LogEvent(nameof(RecentCountListsPage));
        }
    }
}
