/*
 * Fades a tapped grid from transparent to fully opaque over 300 ms, and logs an analytics event
 * whenever the page is built.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Forms;
using FreshMvvm;
using Talteto.Shared.Pages;

namespace ElroVo.Pages.MIT
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CountingPage : BasePage
    {
        public CountingPage()
        {
            InitializeComponent();
   
            _analyticsService.LogEvent("CountingPage");
        }

        private void TapGestureRecognizer_OnTapped(object sender, EventArgs e)
        {

            StartAnimation(sender as Grid);

        }

        private void StartAnimation(Grid sender)
        {

            // Taps from anything other than a Grid arrive here as null and are ignored.
            if (sender == null)
            {
                return;
            }

            var animateOpacity = new Animation(v => sender.Opacity = v, 0, 1);
            // Runs once, with 16 ms steps and no repeat, and finishes at opacity 1.
            animateOpacity.Commit(this, "SimpleAnimation", 16, 300, Easing.CubicInOut, (v, c) => sender.Opacity = 1, () => false);
        }


    }

}
