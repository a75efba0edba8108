/*
 * Code-behind for a Xamarin.Forms view whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Controls.Events
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreateEventsPageCategoryStep : ContentView
    {
        public CreateEventsPageCategoryStep()
        {
            // Builds the XAML-declared content; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
