/*
 * Sets up the delivery group page by loading its XAML, attaching an item template to the order
 * groups list, then logging an analytics event.
 */
using FFImageLoading;
using FFImageLoading.Svg.Forms;
using FFImageLoading.Transformations;
using FreshMvvm;
using Talteto.Models.Restaurant;
using Talteto.Models.Shared;
using Talteto.Shared.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    public partial class DeliveryGroupPage : BasePage
    {
        public DeliveryGroupPage()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates OrderGroupsList from the XAML.
            BindableLayout.SetItemTemplate(OrderGroupsList, CreateDeliveryGroupTemplate());
            _analyticsService.LogEvent(nameof(DeliveryGroupPage));
        }
    }
}
