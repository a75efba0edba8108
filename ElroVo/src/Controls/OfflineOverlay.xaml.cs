/*
 * A Grid-based control whose child layout is declared in companion XAML and compiled at build
 * time.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Talteto.Shared;
using FFImageLoading.Transformations;
using Talteto.Shared.Controls;

namespace ElroVo.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OfflineOverlay : Grid
    {
        public OfflineOverlay()
        {
            // Without this call the grid stays empty, because the XAML-declared children are never
            // created.
            InitializeComponent();
        }
    }
}
