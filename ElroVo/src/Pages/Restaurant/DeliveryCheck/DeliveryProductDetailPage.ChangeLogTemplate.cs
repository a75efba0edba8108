/*
 * Defines a reusable data template whose cells each wrap a TaltetoChangeLogItem view.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Talteto.Models;
using Talteto.Shared.Controls;
using Talteto.Shared.Pages;

namespace ElroVo.Pages.Restaurant.DeliveryCheck
{
    public partial class DeliveryProductDetailPage : BasePage
    {
        /// <summary>
        /// The template calls this factory for each cell it creates, so every row gets its own view
        /// instance.
        /// </summary>
        private readonly DataTemplate changeLogItemTemplate = new DataTemplate(() =>
        {
            var cell = new ViewCell();
            cell.View = new TaltetoChangeLogItem();
            return cell;
        });
    }
}
