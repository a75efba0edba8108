/*
 * Code-behind for a page built on BasePage; its constructor only loads the paired XAML markup.
 */
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    public partial class CustomerOrderAddProductDetailPage : Talteto.Shared.Pages.BasePage
    {
        public CustomerOrderAddProductDetailPage()
        {
            // Builds the controls declared in the XAML; named elements are unavailable until this
            // runs.
            InitializeComponent();
        }
    }
}
