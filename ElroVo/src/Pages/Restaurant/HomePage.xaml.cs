/*
 * Loads the page's XAML layout and logs an analytics event each time the page is constructed.
 */
using FreshMvvm;
using Talteto.Shared.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    public partial class NewsStreamFilterPage : BasePage
    {
        public NewsStreamFilterPage()
        {
            InitializeComponent();
            // Fires once per instance, not each time the page appears.
            _analyticsService.LogEvent("NewsStreamFilterPage");
        }
    }
}
