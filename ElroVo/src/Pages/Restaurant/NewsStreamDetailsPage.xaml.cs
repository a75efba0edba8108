/*
 * Logs a view event when the page is built, then keeps web links out of its web view by cancelling
 * each http or https navigation and opening it in the system browser.
 */
using System;
using Xamarin.Essentials;
using FreshMvvm;
using MvvmHelpers;
using System.Net.Http;
using Xamarin.Forms.Internals;
using Talteto.Models.Enums;
using Talteto.Models;
using Xamarin.Forms;
using System.Reactive.Linq;
using Talteto.Shared.Pages;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsStreamDetailsPage : BasePage
    {
        public NewsStreamDetailsPage()
        {
            InitializeComponent();

            _analyticsService.LogEvent("NewsStreamDetailsPage");
        }

        public void Handle_Navigating(object sender, WebNavigatingEventArgs e)
        {
            // The case-insensitive "http" prefix matches both http and https; other schemes still
            // load in the web view.
            if (e.Url.StartsWith("http", StringComparison.OrdinalIgnoreCase))
            {
                // Cancelling first stops the web view from loading the page as well.
                e.Cancel = true;
                // The call is not awaited, so the handler returns before the browser opens.
                Browser.OpenAsync(e.Url, BrowserLaunchMode.SystemPreferred);

            }
        }
    }
}
