/*
 * Builds the counting list page, gives its product list templates made in code, and logs one
 * analytics event per page construction.
 */
using Talteto.Shared.Pages;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.MIT
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CountingListPage : BasePage
    {
        public CountingListPage()
        {
            InitializeComponent();
            // ProductsList is set only by InitializeComponent, so it must run first.
            ProductsList.ItemTemplate = CreateProductTemplate();
            ProductsList.GroupHeaderTemplate = CreateGroupHeaderTemplate();
            _analyticsService.LogEvent("CountingListPage");
        }
    }
}
