/*
 * Sets up the XAML-defined contact page, records a page-named analytics event whenever one is
 * created, and deselects any tapped locations row.
 */
using Talteto.Shared.Pages;
using ElroVo.Controls;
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

        void Handle_Tapped(object sender, Xamarin.Forms.ItemTappedEventArgs e) => LocationsListView.SelectedItem = null;
    }
}
