/*
 * Creates the order line view by calling InitializeComponent, which builds its XAML-declared
 * layout.
 */
using Talteto.Shared.Styles;
using Talteto.Shared.ViewModels;
using Xamarin.Forms;

namespace ElroVo.Controls
{
    public partial class CustomerOrderLineView : ContentView
    {
        public CustomerOrderLineView()
        {
            InitializeComponent();
        }
    }
}
