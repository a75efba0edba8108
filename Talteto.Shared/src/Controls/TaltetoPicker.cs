/*
 * A Picker subclass that adds no behaviour of its own.
 */
namespace Talteto.Shared.Controls
{
    using Xamarin.Forms;

    public class TaltetoPicker : Picker
    {
        public TaltetoPicker()
        {
            
        }
    }
}
