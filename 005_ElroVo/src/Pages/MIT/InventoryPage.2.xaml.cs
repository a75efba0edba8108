using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Talteto.Models.MIT;
using Talteto.Shared.Pages;
using ElroVo.Controls.Cells.MIT;

namespace ElroVo.Pages.MIT
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InventoryPage : BasePage
    {
        [GeneratedCode ("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private BasePage Page;
        private void __InitComponentRuntime ()
		{
			global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml (this, typeof(global::ElroVo.Pages.MIT.InventoryPage));
			Page = this.FindByName<global::Talteto.Shared.Pages.BasePage>("Page");
		}

        private DataTemplate CreateItemTemplate()
        {
            return CreateCountListTemplate("BindingContext.ItemClickCommand");
        }

        private DataTemplate CreateHistoryItemTemplate()
        {
            return CreateCountListTemplate("BindingContext.HistoryItemClickCommand");
        }

        private DataTemplate CreateCountListTemplate(string commandPath)
        {
            return new DataTemplate(() =>
            {
                var cell = new CountListCellView();
                cell.SetValue(Layout.PaddingProperty, new Thickness(12, 4));

                var tap = new TapGestureRecognizer();
                tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath, source: this));
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                cell.GestureRecognizers.Add(tap);

                return cell;
            });
        }
    }
}
