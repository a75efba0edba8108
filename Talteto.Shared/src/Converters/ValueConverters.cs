/*
 * Binding converters that turn model values into text, colours, images and visibility flags. Most
 * derive from OneWayConverter, which rejects ConvertBack and supplies the shared IsEmpty test.
 * Each Convert falls back to a default for null or a value of another type; the exceptions are the
 * count and base64 converters, which can throw. Some converters fetch a service from the
 * FreshTinyIoC container while converting, so that service must be registered before the binding
 * first updates.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using Humanizer;
using Talteto.Models.Enums;
using Talteto.Models.Restaurant.Orders;
using Talteto.Shared.Interfaces;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Styles;
using Xamarin.Forms;

namespace Talteto.Shared.Converters
{
    /// <summary>
    /// The value converters named in Styles/Converters.xaml. Each one only converts; ConvertBack
    /// is not supported unless stated.
    /// </summary>
    public abstract class OneWayConverter : IValueConverter
    {
        public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Empty means null, a string of only whitespace, or a non-string sequence with no items. A
        /// string is always tested as text, never as a sequence of characters. For a sequence, only
        /// the first item is requested.
        /// </summary>
        protected static bool IsEmpty(object value) =>
            value == null || (value is string s && string.IsNullOrWhiteSpace(s)) || (value is IEnumerable e && !(value is string) && !e.Cast<object>().Any());
    }

    /// <summary>True when every bound value is true.</summary>
    public class AllTrueMultiConverter : IMultiValueConverter
    {
        /// <summary>
        /// A null array gives false, but an empty array gives true because All holds over no items.
        /// Any value that is not a bool true, null included, makes the result false.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) =>
            values != null && values.All(v => v is bool b && b);

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class NegateBooleanConverter : OneWayConverter
    {
        /// <summary>
        /// Anything that is not a bool true, null included, becomes true. ConvertBack applies the
        /// same negation, so this converter also works on two-way bindings.
        /// </summary>
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);
    }

    /// <summary>True when the count reaches the parameter (default 1).</summary>
    public class CountToBooleanConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A parameter that does not parse as an int leaves the minimum at 1. A collection is
            // measured by Count, and any other value goes through Convert.ToInt32 with null read
            // as 0. A list of 2 with parameter "3" gives false; the number 5 with no parameter
            // gives true. A value ToInt32 cannot convert throws.
            var minimum = int.TryParse(parameter?.ToString(), out var p) ? p : 1;
            var count = value is ICollection c ? c.Count : System.Convert.ToInt32(value ?? 0, CultureInfo.InvariantCulture);
            return count >= minimum;
        }
    }

    public class ListNotNullOrEmptyToBooleanConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !IsEmpty(value);
    }

    public class ListNullOrEmptyToBooleanConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => IsEmpty(value);
    }

    public class VisibilityNullConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value == null;
    }

    public class VisibilityNotNullConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value != null;
    }

    public class VisibilityEmptyStringConverter : OneWayConverter
    {
        /// <summary>
        /// A value that is not a string becomes null through the cast, so it yields true, just as
        /// null does.
        /// </summary>
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => string.IsNullOrEmpty(value as string);
    }

    public class VisibilityNotEmptyStringConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !string.IsNullOrEmpty(value as string);
    }

    public class TextToUpperCaseConverter : OneWayConverter
    {
        /// <summary>A date is formatted with the parameter first (e.g. "MMM").</summary>
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a DateTime paired with a string parameter is formatted first; other values use
            // ToString. Upper-casing follows the binding's culture.
            var text = value is DateTime d && parameter is string format ? d.ToString(format, culture) : value?.ToString();
            return text?.ToUpper(culture);
        }
    }

    public class FirstCharToUpperConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = value?.ToString();
            // Only the first character changes case and the rest keep theirs, so "new ORDER"
            // becomes "New ORDER". Null and an empty string pass through.
            return string.IsNullOrEmpty(text) ? text : char.ToUpper(text[0], culture) + text.Substring(1);
        }
    }

    /// <summary>Formats a date with the parameter as format string (default "d").</summary>
    public class DateFormatConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var format = parameter as string ?? "d";
            // DateTime and DateTimeOffset both use the format and the binding's culture; any other
            // value falls back to ToString.
            return value is DateTime d ? d.ToString(format, culture) : value is DateTimeOffset o ? o.ToString(format, culture) : value?.ToString();
        }
    }

    /// <summary>Day, month, year and time, without the week day.</summary>
    public class FullDateTimeWithoutWeekDayConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is DateTime d ? d.ToString("d MMMM yyyy HH:mm", culture) : value?.ToString();
    }

    /// <summary>The first message of a list of validation errors.</summary>
    public class FirstValidationErrorConverter : OneWayConverter
    {
        /// <summary>
        /// A string is checked first because it is itself IEnumerable and would otherwise yield
        /// only its first character. For a list, the first item's text is returned; an empty list
        /// or a non-sequence gives null.
        /// </summary>
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is string s ? s : (value as IEnumerable)?.Cast<object>().FirstOrDefault()?.ToString();
    }

    public class CurrencyCodeToSymbolConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var code = value as string;
            if (string.IsNullOrEmpty(code))
                return string.Empty;

            // Every specific culture is scanned on each conversion, skipping names that RegionInfo
            // rejects with ArgumentException. The first region whose ISO currency code matches,
            // ignoring case, supplies the symbol, so "eur" matches like "EUR". An unknown code is
            // shown as given.
            var region = CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                .Select(c => { try { return new RegionInfo(c.Name); } catch (ArgumentException) { return null; } })
                .FirstOrDefault(r => r != null && string.Equals(r.ISOCurrencySymbol, code, StringComparison.OrdinalIgnoreCase));
            return region?.CurrencySymbol ?? code;
        }
    }

    /// <summary>Decodes a base64 image; null when there is none.</summary>
    public class Base64ImageToSourceConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is string data) || string.IsNullOrEmpty(data))
                return null;

            // Everything up to the first comma is dropped, which removes a data-URI prefix ending
            // in "base64,". With no comma, IndexOf gives -1 and the whole string is decoded. Text
            // that is not valid base64 throws FormatException.
            var bytes = System.Convert.FromBase64String(data.Substring(data.IndexOf(',') + 1));
            // The bytes are decoded once, and the factory wraps them in a new stream on each call,
            // so the source can load more than once.
            return ImageSource.FromStream(() => new System.IO.MemoryStream(bytes));
        }
    }

    /// <summary>Prefixes a relative image path with the Talteto API base address.</summary>
    public class RelativeImageUrlToAbsolute : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var path = value as string;
            if (string.IsNullOrEmpty(path) || Uri.IsWellFormedUriString(path, UriKind.Absolute))
                return path;

            var baseAddress = FreshTinyIoC.FreshTinyIoCContainer.Current.Resolve<ITaltetoEnvironment>().TaltetoApiBaseAddress ?? string.Empty;
            // Trimming both sides joins with exactly one slash: base "api/" and path "/img/a.png"
            // give "api/img/a.png". A null base address yields "/img/a.png".
            return baseAddress.TrimEnd('/') + "/" + path.TrimStart('/');
        }
    }

    /// <summary>
    /// Temperature group key to its name (parameter "1" keeps the key, for a lookup label).
    /// </summary>
    public class TemperatureZoneGroupKeyToString : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var key = value?.ToString();
            // Only the first letter decides, ignoring case: "frozen" and "F1" both give "Frozen".
            // An unknown letter returns the key itself.
            if (parameter?.ToString() == "1" || string.IsNullOrEmpty(key))
                return key;

            switch (char.ToUpperInvariant(key[0]))
            {
                case 'F': return "Frozen";
                case 'C': return "Chilled";
                case 'D': return "Dry";
                default: return key;
            }
        }
    }

    public class TemperatureZoneIconConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var key = value?.ToString();
            // A null or empty key is mapped to a space, so it falls to the general icon instead of
            // indexing an empty string.
            switch (string.IsNullOrEmpty(key) ? ' ' : char.ToUpperInvariant(key[0]))
            {
                case 'F': return Icons.icon_item_frozen;
                case 'C': return Icons.icon_item_chilled;
                case 'D': return Icons.icon_item_dry;
                default: return Icons.icon_temp_general;
            }
        }
    }

    /// <summary>Claim state key to colour: open states blue, closed green, rejected red.</summary>
    public class ClaimStatusColorConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var state = value?.ToString()?.ToUpperInvariant() ?? string.Empty;
            // The tests run in order, so a state holding both a rejection word and a closing word,
            // such as "DECLINED CLOSED", is red. Matching is by substring, so "REJECTED" matches
            // too. Drafts are grey, and every other state, null included, is blue.
            if (state.Contains("REJECT") || state.Contains("DECLIN"))
                return Color.FromHex("#E5533D");
            if (state.Contains("CLOSE") || state.Contains("ACCEPT") || state.Contains("DONE"))
                return Color.FromHex("#2BB673");
            return state.Contains("DRAFT") ? Color.FromHex("#A7A9AC") : Color.FromHex("#2F80ED");
        }
    }

    /// <summary>A stable colour per customer key, so each customer keeps its own colour.</summary>
    public class CustKeyToColorConverter : OneWayConverter
    {
        static readonly string[] Palette = { "#2F80ED", "#2BB673", "#F39C34", "#E5533D", "#FFC843", "#1A2B4C" };

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var key = value?.ToString() ?? string.Empty;
            // The colour comes from the sum of the key's character codes, which depends only on
            // the text and so stays the same across runs. For example, "AB" sums to 131, and 131 %
            // 6 = 5 picks "#1A2B4C". A null key sums to 0 and gets the first colour.
            var sum = key.Aggregate(0, (total, c) => total + c);
            return Color.FromHex(Palette[sum % Palette.Length]);
        }
    }

    /// <summary>The customer's logo file, named after the customer key.</summary>
    public class CustKeyToImageConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var key = value?.ToString();
            // The key is lower-cased before ".png" is added, so "ABC" loads "abc.png"; an empty
            // key gives no image.
            return string.IsNullOrEmpty(key) ? null : ImageSource.FromFile(key.ToLowerInvariant() + ".png");
        }
    }

    /// <summary>True when the bound context is the one currently chosen.</summary>
    public class ContextToIsCurrentConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The current context is fetched from the container on every conversion. Keys are
            // compared with ==, so case matters. The result is false when no context is chosen or
            // the value is not ContextData.
            var current = FreshTinyIoC.FreshTinyIoCContainer.Current.Resolve<IContextService>().GetCurrentContext()?.ContextData;
            return current != null && value is Talteto.Models.Shared.Contexts.ContextData data && data.CustKey == current.CustKey;
        }
    }

    public class EventColorConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not an EventType is treated as OTHER and takes the grey default, as
            // do types without a case.
            switch (value is EventType type ? type : EventType.OTHER)
            {
                case EventType.ORDERMOMENT: return Color.FromHex("#2F80ED");
                case EventType.DELIVERYMOMENT: return Color.FromHex("#2BB673");
                case EventType.LOCALEVENT: return Color.FromHex("#F39C34");
                case EventType.PROMOPARTICIPANT: return Color.FromHex("#FFC843");
                default: return Color.FromHex("#A7A9AC");
            }
        }
    }

    /// <summary>An order's delivery group as text, e.g. "Pending".</summary>
    public class OrderDeliveryStatusToDescriptionConverter : OneWayConverter
    {
        /// <summary>
        /// Humanizer turns an enum name into sentence case, so a PascalCase name such as InProgress
        /// would read "In progress". Any other non-null value is humanized from its ToString.
        /// </summary>
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is Order order ? order.Group.ToString().Humanize()
            : value is Talteto.Models.Restaurant.Deliveries.Delivery delivery ? delivery.Group.ToString().Humanize() : value?.ToString().Humanize();
    }

    /// <summary>An order group's title: the ids of the orders it lists, e.g. "#5001 + #DO-5004".</summary>
    public class OrderGroupToSingleConverter : OneWayConverter
    {
        /// <summary>
        /// Each header id gets a "#", and the ids are joined in list order; an order with no
        /// headers gives an empty string.
        /// </summary>
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is Order order ? string.Join(" + ", order.OrderHeaders.Select(h => "#" + h.HeaderOrderIdKey)) : value?.ToString();
    }

    /// <summary>Grey when the line carries no order exception, yellow when it does.</summary>
    public class UserInfoSetToColourConverter : OneWayConverter
    {
        /// <summary>
        /// Only a UserInfoData with a non-empty InfoCategory is coloured; anything else, null
        /// included, is transparent.
        /// </summary>
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is UserInfoData info && !string.IsNullOrEmpty(info.InfoCategory) ? Color.FromHex("#FFC843") : Color.Transparent;
    }
}
