/*
 * Overlay view whose constructor only loads its layout defined in XAML.
 */
using Xamarin.Forms;

namespace Talteto.Shared.Controls.Overlays
{
    public partial class ProductOverlayTemplate : ContentView
    {
        public ProductOverlayTemplate()
        {
            InitializeComponent();
        }
    }
}
