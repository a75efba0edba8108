/*
 * InitializeComponent fills this resource dictionary from its companion XAML markup.
 */
using Xamarin.Forms;

namespace Talteto.Shared.Styles
{
    public partial class Converters : ResourceDictionary
    {
        public Converters()
        {
            InitializeComponent();
        }
    }
}
