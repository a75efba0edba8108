/*
 * Page code-behind that loads its XAML layout and logs one analytics event when constructed.
 */
using Talteto.Models.Enums;
using Talteto.Shared.Utils;
using Xamarin.Forms;

namespace ElroVo.Pages.Restaurant;

public partial class DeliveryDetailFilterPage : Talteto.Shared.Pages.BasePage {
    public DeliveryDetailFilterPage() {
        InitializeComponent();
        // Runs once per new page object, so showing a reused instance again logs nothing more.
        _analyticsService.LogEvent("DeliveryDetailFilterPage");
    }
}
