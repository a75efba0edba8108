/*
 * Code-behind for a ContentView with no logic of its own; its constructor loads the layout
 * compiled from XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Controls.Cells.MIT
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CountListDateViewCell : ContentView
    {
        public CountListDateViewCell()
        {
            InitializeComponent();
        }
    }
}
