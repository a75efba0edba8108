/*
 * Binds the page to the injected restaurant manager each time it appears, passes null to the
 * manager's tag toggle when the back button is pressed, and awaits the manager's selected-tags
 * handler when the clear-selection event fires.
 */
using System;
using Xamarin.Forms;
using Talteto.Shared.Pages;
using ElroVo.DI;
using Talteto.Models.Restaurant;

namespace ElroVo.Pages.Restaurant
{
    public partial class NewsStreamFilterPage : BasePage
    {

        [AutoInject] RestaurantManager _restaurantManager { get; set; }

        public NewsStreamFilterPage()
        {
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // The page's bindings resolve against the manager itself.
            this.BindingContext = _restaurantManager;
        }

        protected override bool OnBackButtonPressed()
        {
            _restaurantManager.ToggleTag(null);
            // Returning false leaves the press unhandled, so the default back navigation still
            // runs after the toggle call.
            return false;
        }

        private async void ClearSelection(object sender, EventArgs e)
        {
            await _restaurantManager.NewsTagsSelected();
        }

    }
}
