/*
 * Drives a three-tab filter view in which the temperature zone, material groups and sorting tabs
 * are switched by tap handlers. Each handler makes its tab's border and content box visible,
 * colors its label navy, and hides and grays the other two tabs. Until a tab is first tapped, the
 * layout set up by the XAML stays as it is.
 */
using System;
using Talteto.Shared.Helpers;
using Talteto.Shared.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DistributionOrderDetailFilterPage : BasePage
    {
        public DistributionOrderDetailFilterPage()
        {
            InitializeComponent();
            // Logs the class name as an event each time the page is constructed, after the
            // components are built.
            _analyticsService.LogEvent(nameof(DistributionOrderDetailFilterPage));
        }

        /// <summary>
        /// The three handlers must set all nine properties every time, so exactly one tab stays
        /// selected whatever was selected before.
        /// </summary>
        public void TemperatureZone_Tapped(object sender, EventArgs e)
        {
            TemperatureZoneBorder.IsVisible = true;
            MaterialGroupsBorder.IsVisible = false;
            SortingBorder.IsVisible = false;
            
            // Colors are looked up by resource key on each tap rather than cached.
            TemperatureZoneLabel.TextColor = ResourceFinder.Get<Color>("navy");
            MaterialGroupsLabel.TextColor = ResourceFinder.Get<Color>("cool_gray");
            SortingLabel.TextColor = ResourceFinder.Get<Color>("cool_gray");

            TemperatureZoneBox.IsVisible = true;
            MaterialGroupsBox.IsVisible = false;
            SortingBox.IsVisible = false;
        }

        /// <summary>
        /// Same pattern as above, selecting the material groups tab.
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
        /// Same pattern, selecting the sorting tab.
        /// </summary>
        public void Sorting_Tapped(object sender, EventArgs e)
        {
            TemperatureZoneBorder.IsVisible = false;
            MaterialGroupsBorder.IsVisible = false;
            SortingBorder.IsVisible = true;
            
            TemperatureZoneLabel.TextColor = ResourceFinder.Get<Color>("cool_gray");
            MaterialGroupsLabel.TextColor = ResourceFinder.Get<Color>("cool_gray");
            SortingLabel.TextColor = ResourceFinder.Get<Color>("navy");

            TemperatureZoneBox.IsVisible = false;
            MaterialGroupsBox.IsVisible = false;
            SortingBox.IsVisible = true;
        }
    }
}
