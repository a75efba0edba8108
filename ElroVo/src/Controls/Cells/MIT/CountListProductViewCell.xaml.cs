/*
 * Code-behind for a ContentView whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Controls.Cells.MIT
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CountListProductViewCell : ContentView
    {
        public CountListProductViewCell()
        {
            // Without this call, none of the XAML-declared content is created.
            InitializeComponent();
        }
    }
}
