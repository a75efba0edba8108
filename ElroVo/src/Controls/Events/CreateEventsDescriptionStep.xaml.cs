/*
 * Xamarin.Forms view whose layout InitializeComponent builds from its paired XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Controls.Events
{
	public partial class CreateEventsDescriptionStep : ContentView
	{
		public CreateEventsDescriptionStep()
		{
			InitializeComponent();
		}
	}
}
