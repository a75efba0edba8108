using System.Reactive.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Talteto.Shared.Pages;
using Talteto.Models.Restaurant;
using ElroVo.ViewModels.Restaurant;
using Talteto.Shared.Layouts;
using Acr.UserDialogs;
using Talteto.Backend.Services;
using Talteto.Shared.Methods;
using Talteto.Shared.UI;
using System.Reactive;

namespace ElroVo.Pages.Restaurant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReturnsDetailPage : BasePage
    {
    }
}
