/*
 * A Xamarin.Forms view whose content is defined in its paired XAML; the class adds no behavior of
 * its own.
 */
using ElroVo.Controls;
using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Talteto.Shared.Utils;
using System.Reactive.Linq;
using Talteto.Shared.Controls;
using Talteto.Shared.i18n;

namespace ElroVo.Controls.Events
{
    public partial class CreateEventsReviewPage : ContentView
    {
        public CreateEventsReviewPage()
        {
            // Builds the XAML-declared elements, so it must run before any of them are used.
            InitializeComponent();
        }
    }
}
