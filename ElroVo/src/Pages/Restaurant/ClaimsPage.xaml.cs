/*
 * Builds the claims page, logs its display as an analytics event, scrolls the list back to the top
 * whenever a "ClaimsScrollHack" message arrives, and clears every selection.
 */
using System;
using Xamarin.Forms;
using FormsToolkit;
using Xamarin.Forms.Xaml;
using Talteto.Shared.Pages;

namespace ElroVo.Pages.Restaurant
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ClaimsPage : BasePage
	{
		public ClaimsPage()
		{
			InitializeComponent();

            _analyticsService.LogEvent("ClaimsPage");

            MessagingService.Current.Subscribe("ClaimsScrollHack", x => 
            {
                // Index 0 with group index -1 targets the first item of an ungrouped list.
                collectionView.ScrollTo(0, -1, animate: true);
            });
        }

        private void CollectionView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Resetting the selection lets the same item be tapped again.
            collectionView.SelectedItem = null;
        }
    }
}
