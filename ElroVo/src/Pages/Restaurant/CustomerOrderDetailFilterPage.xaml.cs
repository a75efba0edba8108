/*
 * Switches a filter page among three tabs: temperature zone, material groups and sorting. Each tap
 * handler shows its own Border and Box, hides the other two, and colors its label "navy" and the
 * others "cool_gray". The handlers share only the visibility and colors of these XAML elements, so
 * any tab can be tapped in any order.
 */
using Talteto.Shared;
using Talteto.Shared.Helpers;
using Talteto.Shared.Pages;
using System;
using Xamarin.Forms;

namespace ElroVo.Pages.Restaurant
{
    public partial class CustomerOrderDetailFilterPage : BasePage
    {
        public CustomerOrderDetailFilterPage()
        {
            // Must run before the handlers touch the named elements, since it builds them from the
            // XAML.
            InitializeComponent();
            // Logs one event, named after the page, each time a new instance is built.
            _analyticsService.LogEvent("CustomerOrderDetailFilterPage");
        }

        /// <summary>
        /// Sets every element in all three groups rather than only changing the previous tab, so
        /// the result never depends on which tab was active before.
        /// </summary>
        public void TemperatureZone_Tapped(object sender, EventArgs e)
        {
            TemperatureZoneBorder.IsVisible = true;
            MaterialGroupsBorder.IsVisible = false;
            SortingBorder.IsVisible = false;

            // The active tab's label takes the "navy" resource color, and inactive labels take
            // "cool_gray".
            TemperatureZoneLabel.TextColor = ResourceFinder.Get<Color>("navy");
            MaterialGroupsLabel.TextColor = ResourceFinder.Get<Color>("cool_gray");
            SortingLabel.TextColor = ResourceFinder.Get<Color>("cool_gray");

            TemperatureZoneBox.IsVisible = true;
            MaterialGroupsBox.IsVisible = false;
            SortingBox.IsVisible = false;
        }

        /// <summary>
        /// Mirrors TemperatureZone_Tapped with material groups as the active tab.
        /// </summary>
        public void MaterialGroups_Tapped(object sender, EventArgs e)
        {
            TemperatureZoneBorder.IsVisible = false;
            MaterialGroupsBorder.IsVisible = true;
            SortingBorder.IsVisible = false;

            TemperatureZoneLabel.TextColor = ResourceFinder.Get<Color>("cool_gray");
            MaterialGroupsLabel.TextColor = ResourceFinder.Get<Color>("navy");
            SortingLabel.TextColor = ResourceFinder.Get<Color>("cool_gray");

            TemperatureZoneBox.IsVisible = false;
            MaterialGroupsBox.IsVisible = true;
            SortingBox.IsVisible = false;
        }

        /// <summary>
        /// Mirrors the other handlers with sorting as the active tab.
        /// </summary>
        public void Sorting_Tapped(object sender, EventArgs e)
        {
            TemperatureZoneBorder.IsVisible = false;
            MaterialGroupsBorder.IsVisible = false;
            SortingBorder.IsVisible = true;

            TemperatureZoneLabel.TextColor = ResourceFinder.Get<Color>("cool_gray");
            MaterialGroupsLabel.TextColor = ResourceFinder.Get<Color>("cool_gray");
            SortingLabel.TextColor = ResourceFinder.Get<Color>("navy");

            // Exactly one Box is visible after this step, matching the single visible Border.
            TemperatureZoneBox.IsVisible = false;
            MaterialGroupsBox.IsVisible = false;
            SortingBox.IsVisible = true;
        }
    }
}
