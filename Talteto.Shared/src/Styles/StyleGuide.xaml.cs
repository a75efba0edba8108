/*
 * Resource dictionary whose entries are loaded from its companion XAML in the constructor.
 */
using Xamarin.Forms;

namespace Talteto.Shared.Styles
{
    public partial class StyleGuide : ResourceDictionary
    {
        public StyleGuide()
        {
            InitializeComponent();
        }
    }
}
