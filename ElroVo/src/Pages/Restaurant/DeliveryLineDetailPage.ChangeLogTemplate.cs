/*
 * Supplies a list row template where each row is a ViewCell hosting a TaltetoChangeLogItem.
 */
using Talteto.Shared.Controls;
using Talteto.Shared.Pages;
using Xamarin.Forms;

namespace ElroVo.Pages.Restaurant
{
    public partial class DeliveryLineDetailPage : BasePage
    {
        /// <summary>
        /// Each read of this property builds a new DataTemplate.
        /// </summary>
        private static DataTemplate ChangeLogItemTemplate =>
            new DataTemplate(() => new ViewCell { View = new TaltetoChangeLogItem() });
    }
}
