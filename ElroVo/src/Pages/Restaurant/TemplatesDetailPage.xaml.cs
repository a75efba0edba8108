/*
 * Bounces the page's shopping cart pill in a pressed style whenever a "ProductAddedToBasket"
 * message arrives.
 */
using System;
using Talteto.Shared.Pages;
using FormsToolkit;
using Talteto.Shared.Helpers;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ElroVo.Pages.Restaurant
{
    public partial class TemplatesDetailPage : BasePage
    {
        public TemplatesDetailPage()
        {
            InitializeComponent();
            MessagingService.Current.Subscribe("ProductAddedToBasket",AnimateBasket);
        }

        void AnimateBasket(IMessagingService obj)
        {
            // Runs the style changes and animation on the main thread, whichever thread publishes
            // the message.
            MainThread.InvokeOnMainThreadAsync(async () =>
            {
                ShoppingCart.Style = ResourceFinder.Get<Style>("shopping_cart_pill_pressed");

                // Each await finishes before the next step, so the normal style returns only after
                // the bounce ends.
                await ShoppingCart.TranslateTo(0,-20, 250, Easing.CubicInOut);
                await ShoppingCart.TranslateTo(0, 0, 300, Easing.BounceOut);

                ShoppingCart.Style = ResourceFinder.Get<Style>("shopping_cart_pill");
            });
        }
    }
}
