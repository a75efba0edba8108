/*
 * Resource dictionary populated from its paired XAML file by InitializeComponent.
 */
using Xamarin.Forms;

namespace Talteto.Shared.Styles
{
    public partial class StyleGuideButtons : ResourceDictionary
    {
        public StyleGuideButtons()
        {
            InitializeComponent();
        }
    }
}
