using System;
using System.Globalization;
using Xamarin.Forms;

namespace ElroVo.Converters
{
    /// <summary>
    /// Colour of a news item's severity strip: HIGH (urgent) red, NORMAL (important) orange,
    /// anything else (LOW, normal) blue.
    /// </summary>
    public class NewsItemSeverityToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch ((value as string)?.ToUpperInvariant())
            {
                case "HIGH": return Color.FromHex("#E5533D");
                case "NORMAL": return Color.FromHex("#F39C34");
                default: return Color.FromHex("#2F80ED");
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
