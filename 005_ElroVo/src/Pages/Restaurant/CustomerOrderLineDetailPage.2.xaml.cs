using Talteto.Configurations.UI;
using Talteto.Models.Objects;
using Talteto.Services;
using Talteto.Shared.Controls;
using Talteto.Shared.Pages;
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace ElroVo.Pages.Restaurant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerOrderLineDetailPage : BasePage
    {
        private global::Talteto.Shared.Pages.BasePage orderLineDetailPage;

        /// <summary>
        /// Each read builds a new DataTemplate, and each change-log row it shows gets its own
        /// TaltetoChangeLogItem.
        /// </summary>
        private DataTemplate ChangeLogItemTemplate => new DataTemplate(() => new TaltetoChangeLogItem());

        private void __InitComponentRuntime()
        {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::ElroVo.Pages.Restaurant.CustomerOrderLineDetailPage));
            // Runs only after the layout loads, since the named element exists only once the XAML
            // is loaded; until then the field stays null.
            orderLineDetailPage = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Talteto.Shared.Pages.BasePage>((global::Xamarin.Forms.Element)this, "orderLineDetailPage");
        }
    }
}
