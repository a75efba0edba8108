/*
 * Builds the restaurant dashboard page from its XAML, then logs a "DashboardPage" analytics event
 * once per page instance.
 */
using Talteto.Shared.Pages;
using Talteto.Models.Enums;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Talteto.Backend;
using Talteto.Shared.Helpers;
using Talteto.Shared.Services;
using ElroVo.Controls;
using Talteto.Models;
using Talteto.Shared.Extensions;

namespace ElroVo.Pages.Restaurant
{
    public partial class DashboardPage : BasePage
    {
        public DashboardPage()
        {
            // Runs first so the XAML-declared elements exist before any later code uses them.
            InitializeComponent();
            _analyticsService.LogEvent("DashboardPage");
        }
    }
}
