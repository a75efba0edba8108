/*
 * Builds the page's XAML-defined layout, then records an analytics event naming this page.
 */
using Talteto.Shared.Pages;
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms;

namespace ElroVo.Pages.Restaurant
{
    public partial class ReturnsSelectorPage : BasePage
    {

        public ReturnsSelectorPage()
        {
            InitializeComponent();

            // Runs in the constructor, so every new instance logs one event.
            _analyticsService.LogEvent("ReturnsSelectorPage");
        }
    }

}
