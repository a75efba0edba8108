/*
 * Adds a static helper to the main menu view that passes a menu element and feature straight to
 * App.AvailableElement.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TaltetoMainMenuView : StackLayout
	{
		static string AvailableElementForFeature(string menuElement, string menuFeature)
		{
			return App.AvailableElement(menuElement, menuFeature);
		}
	}
}
