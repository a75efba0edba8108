using Talteto.Shared.Controls;
using Talteto.Shared.Pages;
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace ElroVo.Pages.Restaurant
{
    public partial class CustomerOrderLineDetailPage : BasePage
    {
        /// <summary>
        /// Each read builds a new DataTemplate, and each change-log row it shows gets its own
        /// TaltetoChangeLogItem.
        /// </summary>
        private DataTemplate ChangeLogItemTemplate => new DataTemplate(() => new TaltetoChangeLogItem());
    }
}
