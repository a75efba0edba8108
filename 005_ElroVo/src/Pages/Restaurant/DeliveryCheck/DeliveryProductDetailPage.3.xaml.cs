using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Talteto.Models;
using Talteto.Models.Constants.CardType;
using Talteto.Models.Plata.Response;
using Talteto.Shared.Controls;
using Talteto.Shared.Managers;
using Talteto.Shared.Pages;
using ElroVo.Managers;
using ElroVo.Pages.Customer.Popups.LoyaltyCard;
using ElroVo.Pages.Return;
using Talteto.Shared.Events;

namespace ElroVo.Pages.Restaurant.DeliveryCheck
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeliveryProductDetailPage : BasePage
    {
        /// <summary>
        /// The factory runs for every row the list creates, so each ViewCell gets its own
        /// change-log item view instead of sharing one instance.
        /// </summary>
        private readonly DataTemplate changeLogItemTemplate = new DataTemplate(() =>
        {
            var cell = new ViewCell();
            cell.View = new TaltetoChangeLogItem();
            return cell;
        });
    }
}
