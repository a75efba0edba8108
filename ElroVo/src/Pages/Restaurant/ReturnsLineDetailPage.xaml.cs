/*
 * Code-behind for a XAML page that builds its compiled layout and records one analytics event
 * whenever an instance is created.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReturnsLineDetailPage : Talteto.Shared.Pages.BasePage
    {
        #region Constructors

        public ReturnsLineDetailPage()
        {
            InitializeComponent();
            // The event name is the literal string "ReturnsLineDetailPage", logged once per
            // constructed page.
            _analyticsService.LogEvent(nameof(ReturnsLineDetailPage));
        }

        #endregion
    }
}
