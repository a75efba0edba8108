/*
 * Builds the profile screen from its XAML and records an analytics event whenever an instance is
 * created.
 */
using Talteto.Models;
using Talteto.Shared.Pages;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Shared
{
    public partial class ProfilePage : BasePage
    {
        public ProfilePage()
        {
            InitializeComponent();
            // Runs once per constructed page, not each time the page appears.
            _analyticsService.LogEvent("ProfilePage");
        }
    }
}
