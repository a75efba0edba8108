/*
 * Keeps the search text, temperature zones, display groups, two zero flags, sort choice and
 * delivery lines for a delivery line list. IsFiltered and FilterCount read these values afresh on
 * each access; no property raises change notifications.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Talteto.Models.Enums;
using System.Collections.ObjectModel;
using Talteto.Models.Restaurant.Deliveries;

namespace ElroVo.ViewModels.Filters
{
    public class DeliveryLineFilterViewModel
    {

        public string SearchString { get; set; } = string.Empty;

        public ObservableCollection<TemperatureZoneViewModel> TempZones { get; set; } = new ObservableCollection<TemperatureZoneViewModel>();

        public List<string> DisplayGroups { get; set; } = new List<string>();

        public List<string> FilteredDisplayGroups { get; set; } = new List<string>();

        public DeliverySortOption SortField { get; set; }

        public SortDirection SortDirection { get; set; }

        public List<DeliveryLine> DeliveryLines { get; set; } = new List<DeliveryLine>();

        //Not null
        public bool IsNotEqualToZero { get; set; }

        //Equal to 0
        public bool IsEqualToZero { get; set; }

        public bool IsFiltered
        {
            get
            {
                // Returns true as soon as any one criterion is set; search text made only of
                // spaces is ignored because it is trimmed first.
                return (!string.IsNullOrEmpty(SearchString.Trim()) ||
                    TempZones.Any(z => z.IsActive) || IsEqualToZero || IsNotEqualToZero || FilteredDisplayGroups.Count > 0);
            }
        }

        public int FilterCount
        {
            get
            {
                // Search text is left out of the count. One active zone, both zero flags set and
                // no display groups give 1 + 1 + 1 + 0 = 3.
                int result = 0;

                if (TempZones.Any())
                    result += TempZones.Count(z => z.IsActive);

                if (IsEqualToZero)
                    result++;

                if (IsNotEqualToZero)
                    result++;

                if (FilteredDisplayGroups.Count > 0)
                    result += FilteredDisplayGroups.Count;

                return result;
            }
        }
    }
}
