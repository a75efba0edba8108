/*
 * Drives the restaurant events page: the constructor sets item templates for the day list and
 * delivery overlay, and two handlers reload the page model for a chosen date, then move the
 * calendar and start date picker to it.
 */
using Xamarin.Forms;
using System;
using ElroVo.Helpers;
using ElroVo.PageModels.Restaurant;
using Talteto.Shared.Pages;

namespace ElroVo.Pages.Restaurant
{
    public partial class EventsPage : BasePage
    {
        public EventsPage()
        {
            // Must run first, since eventsList, deliveryOrdersList, calendar and startDatePicker
            // come from the XAML it loads.
            InitializeComponent();
            // The day list and the delivery overlay use the code-built templates of the pieces.
            BindableLayout.SetItemTemplateSelector(eventsList, new EventItemTemplateSelector
            {
                MultidayTemplate = new DataTemplate(new di { parentValues = new object[] { this } }.LoadDataTemplate),
                SingleTemplate = CreateDayEventTemplate()
            });
            BindableLayout.SetItemTemplate(deliveryOrdersList, CreateOrderGroupHeaderTemplate());
            _analyticsService.LogEvent("EventsPage");
        }
        
        public async void TodaySelected(object sender, EventArgs e)
        {
            // The reload is awaited before the controls move, so they change only after the model
            // has the new date.
            await (BindingContext as EventsPageModel).ResetDate(DateTime.Now.Date);
            calendar.DateSelected = DateTime.Now.Date;
            startDatePicker.Date = DateTime.Now.Date;
        }

        public async void DateSelected(object sender, DateChangedEventArgs e)
        {
           
            // Same steps as TodaySelected, using the newly picked date.
            await (BindingContext as EventsPageModel).ResetDate(e.NewDate);
            calendar.DateSelected = e.NewDate;
            startDatePicker.Date = e.NewDate;
        }
    }
}
