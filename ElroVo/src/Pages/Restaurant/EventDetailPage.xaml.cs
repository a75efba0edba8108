/*
 * Builds this page's XAML view and logs one analytics event per constructed instance.
 */
using Talteto.Shared.Pages;
using Xamarin.Forms;

namespace ElroVo.Pages.Restaurant
{
    public partial class EventDetailPage : BasePage
    {
        public EventDetailPage()
        {
            InitializeComponent();
            // Logged in the constructor, not on appearing, so reusing an instance logs once.
            _analyticsService.LogEvent("EventDetailPage");
        }
    }
}
