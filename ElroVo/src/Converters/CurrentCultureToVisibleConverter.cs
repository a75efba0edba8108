using System;
using System.Globalization;
using ElroVo.ViewModels;
using Talteto.Shared;
using Xamarin.Forms;

namespace ElroVo.Converters
{
    /// <summary>
    /// True for the language entry that is in use: its culture is the stored one, and it is the
    /// device-default entry exactly when no language was picked specifically.
    /// </summary>
    public class CurrentCultureToVisibleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is CultureInfoViewModel item &&
                   item.Name == Settings.CurrentCulture &&
                   item.IsDeviceDefault != Settings.LanguageSpecificallySelected;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
