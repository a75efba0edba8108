/*
 * Code-behind for a XAML resource dictionary of typography styles, loaded by InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Talteto.Shared.Styles
{
    public partial class StyleGuideTypography : ResourceDictionary
    {
        public StyleGuideTypography()
        {
            InitializeComponent();
        }
    }
}
