/*
 * Constructor loads this dictionary's entries from the matching XAML markup.
 */
using Xamarin.Forms;

namespace Talteto.Shared.Styles
{
    public partial class StyleGuideColors : ResourceDictionary
    {
        public StyleGuideColors()
        {
            InitializeComponent();
        }
    }
}
