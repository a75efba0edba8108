/*
 * Resource dictionary whose contents come from XAML, loaded on construction.
 */
using Xamarin.Forms;

namespace Talteto.Shared.Styles
{
    public partial class StyleGuideFonts : ResourceDictionary
    {
        public StyleGuideFonts()
        {
            InitializeComponent();
        }
    }
}
