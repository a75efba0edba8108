/*
 * Builds the delivery check line view by loading its XAML layout, which is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Controls.Cells.DeliveryCheck
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeliveryCheckLineView : ContentView
    {
        public DeliveryCheckLineView()
        {
            // Named XAML elements stay null until this call creates them.
            InitializeComponent();
        }
    }
}
