/*
 * Builds the inventory page's two lists with item templates made in code, logs a page-view event,
 * and passes each tab change to the bound page model.
 */
using Talteto.Shared.Pages;
using ElroVo.PageModels.MIT;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.MIT {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InventoryPage : BasePage {

        public InventoryPage () {
            InitializeComponent ();
            // Set after InitializeComponent, since the named lists exist only once it has run.
            WorkingList.ItemTemplate = CreateItemTemplate();
            HistoryList.ItemTemplate = CreateHistoryItemTemplate();

            _analyticsService.LogEvent("InventoryPage");
        }

        void TabView_OnSelectionChanged(object sender, TabSelectionChangedEventArgs e) {
            if (this.BindingContext is InventoryPageModel viewModel) {
                // The tab position is cast straight to InventoryTab, so the tab order must match
                // the enum's values.
                viewModel.SelectTabCommand?.Execute((InventoryTab) e.NewPosition);
            }
        }
    }
}
