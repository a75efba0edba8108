/*
 * Holds filter and sort state for distribution order lines and offers two match helpers to apply
 * per line. IsTemperatureZoneSelected and ProductNameSearchString each pass every line while their
 * criterion is unset. With zone A active and B inactive, key "A" matches and "B" does not; keys
 * are compared exactly with ==. ProductNameSearchString lowercases both texts, so search "Milk"
 * matches "Skim MILK 1L", and a null description matches only an empty search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmHelpers;
using Talteto.Models.Enums;
using System.Collections.ObjectModel;

namespace ElroVo.ViewModels.Filters
{
    public class DistributionOrderLineFilterViewModel
    {

        public string SearchString { get; set; } = string.Empty;

        public ObservableCollection<TemperatureZoneViewModel> TempZones { get; set; } = new ObservableCollection<TemperatureZoneViewModel>();

        public List<string> DisplayGroups { get; set; } = new List<string>();

        public List<string> FilteredDisplayGroups { get; set; } = new List<string>();

        public OrderSortOption SortField { get; set; }

        public SortDirection SortDirection { get; set; }

        public List<DistributionOrderLineViewModel> OrderLines { get; set; } = new List<DistributionOrderLineViewModel>();

        /// <summary>
        /// True when no zone is active or the given zone is.
        /// </summary>
        public bool IsTemperatureZoneSelected(string temperatureZoneKey) =>
            TempZones.All(z => !z.IsActive) || TempZones.Any(z => z.IsActive && z.Key == temperatureZoneKey);

        /// <summary>
        /// True when the search text is empty or the description holds it, ignoring case.
        /// </summary>
        public bool ProductNameSearchString(string description) =>
            string.IsNullOrEmpty(SearchString) || (description ?? string.Empty).ToLowerInvariant().Contains(SearchString.ToLowerInvariant());

        //Not null
        public bool IsNotEqualToZero { get; set; }

        //Equal to 0
        public bool IsEqualToZero { get; set; }

        public bool IsFiltered
        {
            get
            {
                // Uses the trimmed search text, so spaces alone do not count as a filter here.
                return (!string.IsNullOrEmpty(SearchString.Trim()) ||
                    TempZones.Any(z => z.IsActive) || IsEqualToZero || IsNotEqualToZero || FilteredDisplayGroups.Count > 0);
            }
        }

        public int FilterCount
        {
            get
            {
                // Counts active zones, each set zero flag and each filtered display group; no
                // active zones, IsNotEqualToZero set and two groups give 0 + 1 + 2 = 3.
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
