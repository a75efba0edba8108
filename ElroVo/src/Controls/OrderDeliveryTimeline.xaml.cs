/*
 * A Xamarin.Forms content view whose layout comes entirely from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


using Talteto.Models.Enums;

namespace ElroVo.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderDeliveryTimeline : ContentView
    {
        public OrderDeliveryTimeline()
        {
            // Builds the elements declared in XAML; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
