/*
 * Xamarin.Forms view whose content is defined in XAML and built at construction.
 */
using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Controls.Events
{
    public partial class CreateEventsImpactStep : ContentView
    {
        public CreateEventsImpactStep()
        {
            // Without this call the view stays empty.
            InitializeComponent();
        }
    }
}
