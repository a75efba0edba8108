/*
 * Runs the product catalog filter screen. The constructor attaches item templates to the
 * temperature-zone and material-group lists and logs a page-view event. Four tap handlers switch
 * between the Temperature zone, Exceptions, Material groups and Sorting tabs. Each tab has a
 * border, a label and a box. A handler shows its own three elements, hides those of the other
 * three tabs, colours its label navy and turns the other labels cool gray.
 */
using System;
using Talteto.Shared.Helpers;
using Talteto.Shared.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FormsToolkit;
using static Talteto.Shared.Helpers.ResourceFinder;

namespace ElroVo.Pages.Restaurant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ProductCatalogFilterPage : BasePage
    {
        public ProductCatalogFilterPage()
        {
            InitializeComponent();
            // Passing the page as the only parent value makes the zone template look up styles and
            // converters in this page's resources before the application's.
            BindableLayout.SetItemTemplate(TemperatureZoneBox, new DataTemplate(() => new ec { parentValues = new object[] { this } }.LoadDataTemplate()));
            BindableLayout.SetItemTemplate(MaterialGroupsBox, CreateMaterialGroupTemplate());
            _analyticsService.LogEvent("ProductCatalogFilterPage");
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Drops any handler registered under the FilterDeleted key once the page leaves the
            // screen, so a hidden page stops reacting to that message.
            MessagingService.Current.Unsubscribe("FilterDeleted");
        }

        #region Tapped items

        /// <summary>
        /// The four tab handlers repeat the same twelve assignments and differ only in which tab is
        /// switched on. A new tab needs a border, a label and a box, and must be added to every
        /// handler. Otherwise an earlier tab's elements stay visible next to it.
        /// </summary>
        public void TemperatureZone_Tapped(object sender, EventArgs e)
        {
            TemperatureZoneBorder.IsVisible = true;
            ExceptionsBorder.IsVisible = false;
            MaterialGroupsBorder.IsVisible = false;
            SortingBorder.IsVisible = false;

            // Colours are read by key through the ResourceFinder helper, so navy and cool_gray
            // must exist as Color resources.
            TemperatureZoneLabel.TextColor = Get<Color>("navy");
            ExceptionsLabel.TextColor = Get<Color>("cool_gray");
            MaterialGroupsLabel.TextColor = Get<Color>("cool_gray");
            SortingLabel.TextColor = Get<Color>("cool_gray");

            TemperatureZoneBox.IsVisible = true;
            ExceptionsBox.IsVisible = false;
            MaterialGroupsBox.IsVisible = false;
            SortingBox.IsVisible = false;
        }

        public void Exceptions_Tapped(object sender, EventArgs e)
        {
            TemperatureZoneBorder.IsVisible = false;
            ExceptionsBorder.IsVisible = true;
            MaterialGroupsBorder.IsVisible = false;
            SortingBorder.IsVisible = false;

            TemperatureZoneLabel.TextColor = Get<Color>("cool_gray");
            ExceptionsLabel.TextColor = Get<Color>("navy");
            MaterialGroupsLabel.TextColor = Get<Color>("cool_gray");
            SortingLabel.TextColor = Get<Color>("cool_gray");

            TemperatureZoneBox.IsVisible = false;
            ExceptionsBox.IsVisible = true;
            MaterialGroupsBox.IsVisible = false;
            SortingBox.IsVisible = false;
        }

        public void MaterialGroups_Tapped(object sender, EventArgs e)
        {
            TemperatureZoneBorder.IsVisible = false;
            ExceptionsBorder.IsVisible = false;
            MaterialGroupsBorder.IsVisible = true;
            SortingBorder.IsVisible = false;

            TemperatureZoneLabel.TextColor = Get<Color>("cool_gray");
            ExceptionsLabel.TextColor = Get<Color>("cool_gray");
            MaterialGroupsLabel.TextColor = Get<Color>("navy");
            SortingLabel.TextColor = Get<Color>("cool_gray");

            TemperatureZoneBox.IsVisible = false;
            ExceptionsBox.IsVisible = false;
            MaterialGroupsBox.IsVisible = true;
            SortingBox.IsVisible = false;
        }

        /// <summary>
        /// Same switch as the other handlers, with Sorting made the active tab.
        /// </summary>
        void Sorting_Tapped (System.Object sender, System.EventArgs e)
        {
			TemperatureZoneBorder.IsVisible = false;
			ExceptionsBorder.IsVisible = false;
			MaterialGroupsBorder.IsVisible = false;
			SortingBorder.IsVisible = true;

			TemperatureZoneLabel.TextColor = Get<Color>("cool_gray");
			ExceptionsLabel.TextColor = Get<Color>("cool_gray");
			MaterialGroupsLabel.TextColor = Get<Color>("cool_gray");
			SortingLabel.TextColor = Get<Color>("navy");

			TemperatureZoneBox.IsVisible = false;
			ExceptionsBox.IsVisible = false;
			MaterialGroupsBox.IsVisible = false;
			SortingBox.IsVisible = true;
		}

        #endregion

    }
}
