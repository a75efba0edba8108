/*
 * Page that builds its XAML layout and logs one analytics event per constructed instance.
 */
using ElroVo.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.MIT
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CountListDetailsPage : Talteto.Shared.Pages.BasePage
    {
        public CountListDetailsPage()
        {
            InitializeComponent();
            // Logged once per construction, after the layout has loaded.
            _analyticsService.LogEvent("RecentCountListsPage");
        }
    }
}
