/*
 * Builds the XAML-defined contact page, logs an analytics event named after the page on each
 * construction, and clears the locations list selection on taps.
 */
using Talteto.Shared.Pages;
using Talteto.Shared.Styles;
using ElroVo.Controls;
using ElroVo.ViewModels.Shared;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Shared
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactPage : BasePage
    {
        public ContactPage()
        {
            InitializeComponent();

            _analyticsService.LogEvent(nameof(ContactPage));      
        }

        void Handle_Tapped(object sender, ItemTappedEventArgs e)
        {
            // Resetting SelectedItem after each tap keeps the tapped row from staying highlighted.
            LocationsListView.SelectedItem = null;
        }
    }
}
