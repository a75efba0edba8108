/*
 * Page whose layout comes from its XAML, logging an analytics event each time one is constructed.
 */
using ElroVo.Controls;
using Talteto.Shared.Controls;
using Talteto.Shared.Helpers;
using Xamarin.Forms;
using Talteto.Shared.Pages;

namespace ElroVo.Pages.Shared
{
    public partial class DocumentsPage : BasePage
    {
        public DocumentsPage()
        {
            InitializeComponent();

            // Runs once per page instance, not each time the page reappears.
            _analyticsService.LogEvent("DocumentsPage");
        }
    }
}
