/*
 * Code-behind for a Xamarin.Forms view; its constructor only loads the XAML-defined layout.
 */
using Xamarin.Forms;

namespace ElroVo.Controls.Events
{
    public partial class CreateEventsMoreOrLesStep : ContentView
    {
        public CreateEventsMoreOrLesStep()
        {
            InitializeComponent();
        }
    }
}
