/*
 * Builds a Xamarin.Forms page from its XAML layout and logs an analytics event whenever one is
 * created.
 */
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Talteto.Shared.Pages;
using Xamarin.Forms;

namespace ElroVo.Pages.Restaurant
{
    public partial class NewsStreamPage : BasePage
    {
        public NewsStreamPage()
        {
            InitializeComponent();
            // Runs once per instance, at construction, not each time the page appears.
            _analyticsService.LogEvent("NewsStreamPage");
        }
    }
}
