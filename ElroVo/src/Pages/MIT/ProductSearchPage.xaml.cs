/*
 * Code-behind for a XAML-compiled page on the shared base page, adding no logic.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.MIT {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductSearchPage : Talteto.Shared.Pages.BasePage {
        public ProductSearchPage() {
            // Builds the controls declared in the page's XAML.
            this.InitializeComponent();
        }
    }
}
