/*
 * Code-behind for a compiled XAML page deriving from BasePage; constructing it only loads the
 * page's markup.
 */
using FFImageLoading.Transformations;
using Talteto.Shared.Helpers;
using Talteto.Shared.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DistributionOrderAddProductDetailPage : BasePage
    {
        public DistributionOrderAddProductDetailPage()
        {
            // Builds the controls declared in XAML; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
