/*
 * A content view whose layout comes from its XAML markup, compiled at build time; it adds no
 * behavior.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Talteto.Models;
using Talteto.Shared.ViewModels;

using System.Timers;

namespace ElroVo.Controls.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimCellView : ContentView
    {
        public ClaimCellView()
        {
            // Builds the controls declared in the XAML; named elements stay null until this call.
            InitializeComponent();
        }
    }
}
