/*
 * Style guide page that takes the analytics service in its constructor, builds its compiled XAML
 * and logs a "StyleGuidePage" event each time it is constructed.
 */
using Talteto.Shared.Services.Shared.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Talteto.Shared.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StyleGuidePage : ContentPage
    {
        private readonly IFirebaseAnalyticsService _analyticsService;

        public StyleGuidePage(IFirebaseAnalyticsService analyticsService)
        {
            _analyticsService = analyticsService;
            InitializeComponent();
            _analyticsService.LogEvent("StyleGuidePage");
        }
    }
}
