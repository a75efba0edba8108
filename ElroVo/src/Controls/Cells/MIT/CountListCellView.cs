/*
 * Code-behind for a XAML content view whose layout is built when constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Controls.Cells.MIT {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CountListCellView : ContentView {
        public CountListCellView() {
            // Builds the XAML-declared children; named elements exist only after this call.
            InitializeComponent();
        }
    }
}
