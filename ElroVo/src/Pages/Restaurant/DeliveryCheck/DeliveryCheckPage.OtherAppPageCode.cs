/*
 * Page code that, when a swipe begins, asks its page model to uncheck the first cached delivery
 * state flagged for unchecking.
 */
using System.Linq;
using Talteto.Models.Enums;
using Talteto.Models.Response.Content.Pages;
using Talteto.Shared;
using Talteto.Shared.i18n;
using Talteto.Shared.Pages;
using Talteto.Shared.Services.Container;
using ElroVo.PageModels.Restaurant.DeliveryCheck;
using Xamarin.CommunityToolkit.Core;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant.DeliveryCheck
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeliveryCheckPage : BasePage
    {
        /// <summary>
        /// The base constructor receives the page model before the compiled XAML loads.
        /// </summary>
        public DeliveryCheckPage(DeliveryCheckPageModel pageModel) : base(pageModel, true) =>
            InitializeComponent();

        private void SwipeView_SwipeStarted(object sender, SwipeStartedEventArgs e)
        {
            // Nothing happens unless the binding context is this page model and a cached item has
            // IsNeedToUncheck set. Only the first such item is unchecked per swipe start.
            if(BindingContext is DeliveryCheckPageModel viewModel &&
               viewModel.CachedItems.FirstOrDefault(item => item.IsNeedToUncheck) is DeliveryStateContent deliveryStateContent)
                viewModel.DeliveryStateUncheck(deliveryStateContent);
        }
    }
}
