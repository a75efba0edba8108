/*
 * A content view whose constructor builds its layout from XAML compiled at build time.
 */
using ElroVo.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Controls.Events
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreateEventsLocalEventClusterStep : ContentView
    {
        public CreateEventsLocalEventClusterStep()
        {
            // Named elements from the XAML stay null until this call runs.
            InitializeComponent();
        }
    }
}
