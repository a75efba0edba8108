/*
 * Code-behind for a StackLayout view whose child controls are declared in XAML compiled at build
 * time.
 */
using FreshMvvm;
using ElroVo.PageModels;
using Microsoft.AppCenter.Analytics;
using MonkeyCache.FileStore;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Controls {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TaltetoMainMenuView : StackLayout {
		public TaltetoMainMenuView() {
			// Creates the XAML-declared children; without this call the view stays empty.
			InitializeComponent();
		}
    }
}
