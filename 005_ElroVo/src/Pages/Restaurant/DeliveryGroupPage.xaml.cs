using FFImageLoading;
using FFImageLoading.Svg.Forms;
using FFImageLoading.Transformations;
using FreshMvvm;
using Talteto.BL.Restaurant;
using Talteto.BL.Shared;
using Talteto.Models.Restaurant;
using Talteto.Models.Shared;
using Talteto.Shared.LocalMessages;
using Talteto.Shared.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    [XamlFilePath("Pages/Restaurant/DeliveryGroupPage.xaml")]
    public partial class DeliveryGroupPage : BasePage
    {
        public DeliveryGroupPage()
        {
            InitializeComponent();
            // Runs once per constructed page. nameof ties the event name to the class name, so
            // renaming the class renames the analytics event.
            _analyticsService.LogEvent(nameof(DeliveryGroupPage));
        }
    }
}
