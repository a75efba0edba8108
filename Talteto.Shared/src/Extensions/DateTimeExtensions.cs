/*
 * Formats dates for display. TimeAgo produces a relative phrase through Humanizer. The two
 * FullDate methods pick the longest of the culture's date-time patterns that appears inside its
 * long date pattern and has no weekday token, and fall back to the long date pattern itself when
 * no pattern qualifies.
 */
using System;
using System.Globalization;
using System.Linq;
using Humanizer;

namespace Talteto.Shared.Extensions
{
    public static class DateTimeExtensions
    {
        public static string TimeAgo(this DateTime dateTime)
        {
            // The current instant converted to local time, so a local dateTime is measured against
            // the same clock.
            DateTime utc = DateTime.UtcNow.ToLocalTime();
            TimeSpan span = utc.Subtract(dateTime);
            // Now minus the span equals dateTime to within rounding; Humanize(false) treats that
            // value as local time rather than UTC.
            return utc.AddMilliseconds(-span.TotalMilliseconds).Humanize(false);
        }

        public static string FullDateTimeWithoutWeekDay(this DateTime value, CultureInfo culture)
        {
            var formats = culture.DateTimeFormat.GetAllDateTimePatterns();
            var longPattern = culture.DateTimeFormat.LongDatePattern;
            var result = string.Empty;
            // A candidate must be a substring of the long date pattern and contain no ddd token.
            // For example, with a long pattern of dddd, MMMM d, yyyy, a listed pattern MMMM d,
            // yyyy qualifies, and the longest qualifying pattern wins.
            foreach(var x in formats.Where(x => longPattern.Contains(x) && !x.Contains("ddd") && !x.Contains("dddd")))
            {
                if(x.Length > result.Length)
                {
                    result = x;
                }
            }

            // Both branches append a space and the culture's short time pattern "t" after the
            // date.
            return string.IsNullOrEmpty(result) ? value.ToString(longPattern, culture) + ' ' + value.ToString("t", culture) : value.ToString(result, culture) + ' ' + value.ToString("t", culture);
        }

        public static string FullDateWithoutWeekDay(this DateTime value, CultureInfo culture)
        {
            var formats = culture.DateTimeFormat.GetAllDateTimePatterns();
            var longPattern = culture.DateTimeFormat.LongDatePattern;
            var result = string.Empty;
            // This version also skips any pattern containing a lowercase h, and unlike
            // FullDateTimeWithoutWeekDay it appends no time.
            foreach (var x in formats.Where(x => longPattern.Contains(x) && !x.Contains("h") && !x.Contains("ddd") && !x.Contains("dddd")))
            {
                if (x.Length > result.Length)
                {
                    result = x;
                }
            }

            return string.IsNullOrEmpty(result) ? value.ToString(longPattern, culture) ?? "" : value.ToString(result, culture) ?? "";
        }
    }
}
