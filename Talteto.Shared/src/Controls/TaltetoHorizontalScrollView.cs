/*
 * A ScrollView subtype with no members or behaviour of its own.
 */
using Xamarin.Forms;

namespace Talteto.Shared.Controls
{
    public class TaltetoHorizontalScrollView : ScrollView
    {
        public TaltetoHorizontalScrollView() : base()
        {
        }
    }
}
