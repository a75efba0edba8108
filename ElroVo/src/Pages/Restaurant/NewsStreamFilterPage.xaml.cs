/*
 * Builds the page's XAML-defined controls, then logs an analytics event named after the page.
 */
using Talteto.Shared.Pages;

namespace ElroVo.Pages.Restaurant
{
    public partial class NewsStreamFilterPage : BasePage
    {
        public NewsStreamFilterPage()
        {
            InitializeComponent();
            _analyticsService.LogEvent("NewsStreamFilterPage");
        }
    }
}
