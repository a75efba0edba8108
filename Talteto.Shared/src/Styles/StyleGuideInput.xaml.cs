/*
 * Code-behind for a XAML resource dictionary of input styles, loaded by InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Talteto.Shared.Styles
{
    public partial class StyleGuideInput : ResourceDictionary
    {
        public StyleGuideInput()
        {
            InitializeComponent();
        }
    }
}
