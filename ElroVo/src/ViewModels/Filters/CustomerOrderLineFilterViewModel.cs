/*
 * Carries filter and sort state for customer order lines: search text, temperature zones, display
 * groups, two zero flags and the lines themselves. IsFiltered and FilterCount are recomputed from
 * the current values on each read, with no change notifications.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmHelpers;
using Talteto.Models.Enums;
using System.Collections.ObjectModel;

namespace ElroVo.ViewModels.Filters
{
    public class CustomerOrderLineFilterViewModel
    {

        public string SearchString { get; set; } = string.Empty;

        public ObservableCollection<TemperatureZoneViewModel> TempZones { get; set; } = new ObservableCollection<TemperatureZoneViewModel>();

        public List<string> DisplayGroups { get; set; } = new List<string>();

        public List<string> FilteredDisplayGroups { get; set; } = new List<string>();

        public OrderSortOption SortField { get; set; }

        public SortDirection SortDirection { get; set; }

        public List<CustomerOrderLineViewModel> OrderLines { get; set; } = new List<CustomerOrderLineViewModel>();

        //Not null
        public bool IsNotEqualToZero { get; set; }

        //Equal to 0
        public bool IsEqualToZero { get; set; }

        public bool IsFiltered
        {
            get
            {
                // One criterion is enough: trimmed non-empty search text, one active zone, either
                // of the two zero flags, or at least one chosen display group.
                return (!string.IsNullOrEmpty(SearchString.Trim()) ||
                    TempZones.Any(z => z.IsActive) || IsEqualToZero || IsNotEqualToZero || FilteredDisplayGroups.Count > 0);
            }
        }

        public int FilterCount
        {
            get
            {
                // Counts chosen criteria but not the search text. For example, two active zones,
                // IsEqualToZero set and three filtered display groups give 2 + 1 + 3 = 6.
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
