using System.Collections.Generic;
using MvvmHelpers;

namespace ElroVo.ViewModels.DeliveryCheck
{
    /// <summary>
    /// The check lines of one pallet (SSCC) and temperature zone; the key is "SSCC:zone".
    /// </summary>
    public class TemperatureZoneGroup : Grouping<string, DeliveryCheckItemViewModel>
    {
        public TemperatureZoneGroup(string key, IEnumerable<DeliveryCheckItemViewModel> items) : base(key, items)
        {
        }
    }
}
