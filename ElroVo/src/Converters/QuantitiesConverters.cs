using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ElroVo.ViewModels.MIT.CountingInfo;
using Talteto.Shared.Converters;

namespace ElroVo.Converters
{
    /// <summary>
    /// True when no quantity of a counted product has a value yet (also for no quantities).
    /// </summary>
    public class QuantitiesAllNotFilledConverter : OneWayConverter
    {
        public override object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
            => !(value is IEnumerable<Quantity> quantities) || quantities.All(quantity => !quantity.Value.HasValue);
    }

    /// <summary>
    /// True when at least one quantity of a counted product has a value.
    /// </summary>
    public class QuantitiesAnyFilledConverter : OneWayConverter
    {
        public override object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
            => value is IEnumerable<Quantity> quantities && quantities.Any(quantity => quantity.Value.HasValue);
    }
}
