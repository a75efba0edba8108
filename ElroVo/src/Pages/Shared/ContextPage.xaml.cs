/*
 * A Xamarin.Forms search page that shows a search icon while its entry is empty and a clear icon
 * once it has text. Tapping empties the entry, and back navigation depends on the context service.
 */
using System;
using FreshMvvm;
using Talteto.Shared;
using Talteto.Shared.Pages;
using Talteto.Shared.Services.Interfaces;
using Xamarin.Forms;

namespace ElroVo.Pages.Shared
{
	public partial class ContextPage : BasePage
	{

		public ContextPage()
		{
			InitializeComponent();
			_analyticsService.LogEvent("ContextPage");

			// Sets the starting icon state from the text after InitializeComponent, so exactly one
			// icon shows.
			SearchIcon.IsVisible = string.IsNullOrEmpty(SearchEntryField.Text);
			ClearIcon.IsVisible = !string.IsNullOrEmpty(SearchEntryField.Text);
		}

		protected override bool OnBackButtonPressed()
		{
            // The base handler runs only when a context exists; otherwise false is returned
            // directly.
            return AppContainer.Resolve<IContextService>("").HasContext && base.OnBackButtonPressed();
		}

		public void Handle_Tapped(object sender, EventArgs e)
		{
			// Setting Text raises the entry's TextChanged event.
			SearchEntryField.Text = string.Empty;
		}

		public void Handle_TextChanged(object sender, TextChangedEventArgs e)
		{
			SearchIcon.IsVisible = string.IsNullOrEmpty(e.NewTextValue);
			ClearIcon.IsVisible = !string.IsNullOrEmpty(e.NewTextValue);
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
		}
	}
}
