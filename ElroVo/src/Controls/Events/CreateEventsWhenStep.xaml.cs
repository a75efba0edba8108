/*
 * Sets up the wizard step for choosing an event's start and end dates, giving both pickers
 * upper-cased translated labels and blocking any date before tomorrow.
 */
using System;
using Talteto.Shared.i18n;
using Xamarin.Forms;

namespace ElroVo.Controls.Events
{
    public partial class CreateEventsWhenStep : ContentView
    {
        public CreateEventsWhenStep()
        {
            InitializeComponent();

            StartDatePicker.Text = (Application.Current as App).GetTranslationForKey("eventwizard.form.start.label").ToUpper();
            // DateTime.Now.Date is today's local midnight, so adding one day makes tomorrow the
            // earliest pickable date; for example, on the 10th the minimum is the 11th.
            StartDatePicker.MinimumDate = DateTime.Now.Date.AddDays(1);

            EndDatePicker.Text = (Application.Current as App).GetTranslationForKey("eventwizard.form.end.label").ToUpper();
            EndDatePicker.MinimumDate = DateTime.Now.Date.AddDays(1);
        }
    }
}
