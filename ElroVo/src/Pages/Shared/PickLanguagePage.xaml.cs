/*
 * Code-behind for a XAML-compiled page that builds its layout, then logs an analytics event on
 * each construction.
 */
using Talteto.Shared.Pages;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FreshMvvm;
using Xamarin.Forms.Internals;

namespace ElroVo.Pages.Shared
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PickLanguagePage : BasePage
    {
        public PickLanguagePage()
        {
            InitializeComponent();
            // This runs once per instance, so each newly created page logs again.
            _analyticsService.LogEvent("PickLanguagePage");
        }
    }
}
