/*
 * Shows a page that logs an analytics event when built and, only while visible, turns its image to
 * each angle sent in a "RotateBox" message, subscribing on appearing and unsubscribing on
 * disappearing.
 */
using System;
using FormsToolkit;
using Talteto.Shared.i18n;
using Talteto.Shared.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Shared
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotAvailablePage : BasePage
    {
        public NotAvailablePage()
        {
            InitializeComponent();

        _analyticsService.LogEvent("NotAvailablePage");
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            MessagingService.Current.Subscribe<double>("RotateBox", (IMessagingService arg1, double arg2) =>
            {
                // Rotates to the absolute angle in degrees over 250 ms, rather than adding to the
                // current rotation.
                PuppyImage.RotateTo(arg2 ,250);
                return;
            });
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Drops the subscription so hidden pages ignore rotations and reappearing doesn't add
            // a second handler.
            MessagingService.Current.Unsubscribe("RotateBox");
        }
    }
}
