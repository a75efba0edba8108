using Talteto.Shared.Pages;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.MIT
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [XamlFilePath("Pages/MIT/CountingListPage.xaml")]
    public partial class CountingListPage : BasePage
    {
        public CountingListPage()
        {
            InitializeComponent();
            // Runs once per construction, so each new page instance logs one view.
            _analyticsService.LogEvent("CountingListPage");
        }
    }
}
