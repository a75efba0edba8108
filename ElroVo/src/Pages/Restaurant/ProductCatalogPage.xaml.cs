/*
 * Sets up the product list with its basket-line template, logs a view event and bounces the
 * shopping cart pill whenever a "ProductAddedToBasket" message arrives. A tap handler finds the
 * ViewCell around the tapped element and makes it recompute its size.
 */
using FormsToolkit;
using Talteto.Shared.Helpers;
using System;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Essentials;
using Talteto.Shared.Pages;

namespace ElroVo.Pages.Restaurant
{
    public partial class ProductCatalogPage : BasePage
    {
        public ProductCatalogPage()
        {
            InitializeComponent();
            ProductsList.ItemTemplate = CreateProductBasketLineTemplate();
            _analyticsService.LogEvent("ProductCatalogPage");
            MessagingService.Current.Subscribe("ProductAddedToBasket", AnimateBasket);
        }

        private void AnimateBasket(IMessagingService obj)
        {
            // Runs the style swap and animation on the main thread whichever thread sends the
            // message, so the pressed style lasts through the 250 ms rise and 300 ms bounce.
            MainThread.InvokeOnMainThreadAsync(async () =>
            {
                ShoppingCart.Style = ResourceFinder.Get<Style>("shopping_cart_pill_pressed");
                await ShoppingCart.TranslateTo(0, -20, 250, Easing.CubicInOut);
                await ShoppingCart.TranslateTo(0, 0, 300, Easing.BounceOut);
                ShoppingCart.Style = ResourceFinder.Get<Style>("shopping_cart_pill");
            });
        }

        void Handle_Tap_Resize(object sender, System.EventArgs e)
        {
            Element element = sender as Element;
            //Backtrack to Cell
            while (!(element is Xamarin.Forms.ViewCell || element == null))
            {
                 // Each pass climbs one parent, stopping at the first ViewCell or when the parent
                 // chain runs out and null is reached.
                 element = element.Parent;
            }
           // A tap outside any ViewCell leaves element null and resizes nothing.
           if (element != null)
                (element as Xamarin.Forms.ViewCell).ForceUpdateSize();
        }
    }
}
