using System;
using System.Globalization;
using System.Linq;
using ElroVo.Controls;
using Talteto.Models.Restaurant.Events;
using Talteto.Shared.Converters;
using Xamarin.Forms;

namespace ElroVo.Converters
{
    /// <summary>
    /// True when the event's first local event has the state given as parameter (e.g. "NEW").
    /// </summary>
    public class LocalEventStateConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is BusinessEvent businessEvent &&
            string.Equals(businessEvent.Localevents?.FirstOrDefault()?.ActStateKey, parameter as string, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Rounds a multi-day event card only on the side where it starts or ends on the calendar's
    /// selected day; a side that runs on into another day stays square.
    /// </summary>
    public class EventMultidaysCornerRadiusConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var (startsToday, endsToday) = EventDays.OnSelectedDay(value as DateModel, parameter as TaltetoWeeklyCalendarView);
            return new CornerRadius(startsToday ? 4 : 0, endsToday ? 4 : 0, startsToday ? 4 : 0, endsToday ? 4 : 0);
        }
    }

    /// <summary>
    /// Lets a multi-day event card run to the screen edge on the side where it continues into
    /// another day.
    /// </summary>
    public class EventLocalDateConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var (startsToday, endsToday) = EventDays.OnSelectedDay(value as DateModel, parameter as TaltetoWeeklyCalendarView);
            return new Thickness(startsToday ? 0 : -16, 0, endsToday ? 0 : -16, 0);
        }
    }

    internal static class EventDays
    {
        /// <summary>
        /// Whether the event starts and ends on the calendar's selected day; an all-day event (no
        /// dates) or a missing calendar counts as both.
        /// </summary>
        internal static (bool startsToday, bool endsToday) OnSelectedDay(DateModel dates, TaltetoWeeklyCalendarView calendar)
        {
            if (dates == null || dates.AllDay || calendar == null)
                return (true, true);

            var day = calendar.DateSelected.Date;
            return (dates.StartDate?.Date >= day, dates.EndDate?.Date <= day);
        }
    }
}
