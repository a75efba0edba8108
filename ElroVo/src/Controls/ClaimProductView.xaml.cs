/*
 * Code-behind for a content view whose XAML is compiled at build time.
 */
using FormsToolkit;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimProductView : ContentView
    {
        public ClaimProductView()
        {
            // Loads the view's content from its compiled XAML.
            InitializeComponent();
        }
    }
}
