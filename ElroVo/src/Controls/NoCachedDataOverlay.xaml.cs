/*
 * Grid-based overlay control whose content is defined in companion XAML markup.
 */
using Xamarin.Forms;

namespace ElroVo.Controls
{
    public partial class NoCachedDataOverlay : Grid
    {
        public NoCachedDataOverlay()
        {
            // Loads the XAML children; without this call the grid stays empty.
            InitializeComponent();
        }
    }
}
