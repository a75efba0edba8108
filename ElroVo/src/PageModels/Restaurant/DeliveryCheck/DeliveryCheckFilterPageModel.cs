/*
 * Edits the filter for one delivery-check list (Check, Done or Issues) and reports how many items
 * the draft filter would match. Init takes a DeliveryCheckFilterViewModel and, based on its Type,
 * builds SubFilter from that type's stored sub-filter. The toggle commands and the reset command
 * change SubFilter and then recompute FilterCount over Filter.TempGroups. Search writes SubFilter
 * back into the slot for the current type and navigates back with Filter as the result.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Talteto.Models.Enums;
using Talteto.Shared.Helpers;
using Talteto.Shared.Services.Interfaces;
using ElroVo.Helpers;
using ElroVo.ViewModels;
using ElroVo.ViewModels.Filters;
using MvvmHelpers;
using Xamarin.Forms;

namespace ElroVo.PageModels.Restaurant.DeliveryCheck
{
    public class DeliveryCheckFilterPageModel : BasePageModel
    {
        /// <summary>
        /// Both start as empty instances, so bindings and UpdateFilterCount have non-null objects
        /// even if Init receives something other than a filter.
        /// </summary>
        private DeliveryCheckFilterViewModel _filter = new DeliveryCheckFilterViewModel();
        private DeliveryCheckSubFilterViewModel _subFilter = new DeliveryCheckSubFilterViewModel();

        public DeliveryCheckFilterViewModel Filter
        {
            get { return _filter; }
            set
            {
                if (Equals(_filter, value))
                    return;
                _filter = value;
                RaisePropertyChanged(nameof(Filter));
            }
        }

        public DeliveryCheckSubFilterViewModel SubFilter
        {
            get { return _subFilter; }
            set
            {
                if (Equals(_subFilter, value))
                    return;
                _subFilter = value;
                RaisePropertyChanged(nameof(SubFilter));
            }
        }

        public ICommand ToggleTemperatureZoneCommand
        {
            get { return _toggleTemperatureZoneCommand; }
            set
            {
                if (Equals(_toggleTemperatureZoneCommand, value))
                    return;
                _toggleTemperatureZoneCommand = value;
                RaisePropertyChanged(nameof(ToggleTemperatureZoneCommand));
            }
        }
        private ICommand _toggleTemperatureZoneCommand;

        public ICommand ToggleSSCCCommand
        {
            get { return _toggleSSCCCommand; }
            set
            {
                if (Equals(_toggleSSCCCommand, value))
                    return;
                _toggleSSCCCommand = value;
                RaisePropertyChanged(nameof(ToggleSSCCCommand));
            }
        }
        private ICommand _toggleSSCCCommand;

        public ICommand SearchCommand
        {
            get { return _searchCommand; }
            set
            {
                if (Equals(_searchCommand, value))
                    return;
                _searchCommand = value;
                RaisePropertyChanged(nameof(SearchCommand));
            }
        }
        private ICommand _searchCommand;

        private int _filterCount;
        public int FilterCount
        {
            get => _filterCount;
            set
            {
                if (_filterCount == value) return;
                _filterCount = value;RaisePropertyChanged(); 
            }
        }

        private bool _withPalletBarcodes;
        public bool WithPalletBarcodes
        {
            get => _withPalletBarcodes;
            set
            {
                if (_withPalletBarcodes == value) return;
                _withPalletBarcodes = value;RaisePropertyChanged(); 
            }
        }

        /// <summary>
        /// SecondaryCommand comes from the base class and is wired here to ResetFilter.
        /// </summary>
        public DeliveryCheckFilterPageModel()
        {
            ToggleTemperatureZoneCommand = new Command<TemperatureZoneViewModel>(ToggleTemperatureZone);
            ToggleSSCCCommand = new Command<SSCCGroupViewModel>(ToggleSSCC);
            SecondaryCommand = new Command(ResetFilter);
            SearchCommand = new Command(async () => await Search());
        }

        public override void Init(object initData)
        {
            base.Init(initData);
            // When initData is not a DeliveryCheckFilterViewModel, the default Filter and
            // SubFilter stay in place, and the count is still computed below.
            if (initData is DeliveryCheckFilterViewModel value)
            {
                Filter = value;
                // The pallet-barcode flag is read from the incoming filter once, when the page
                // opens.
                WithPalletBarcodes = Filter.WithPalletBarcodes;
                // A Type outside the three cases leaves SubFilter as it was before Init.
                switch (value.Type)
                {
                    case DeliveryCheckType.Check:
                        SubFilter = new DeliveryCheckSubFilterViewModel
                        {
                            SearchString = Filter.CheckFilter.SearchString,
                            TempZones = Filter.CheckFilter.TempZones,
                            SSCCGroups = Filter.CheckFilter.SSCCGroups,
                            FilteredSSCCs = Filter.CheckFilter.FilteredSSCCs
                        };
                        break;
                    case DeliveryCheckType.Done:
                        SubFilter = new DeliveryCheckSubFilterViewModel
                        {
                            SearchString = Filter.DoneFilter.SearchString,
                            TempZones = Filter.DoneFilter.TempZones,
                            SSCCGroups = Filter.DoneFilter.SSCCGroups,
                            FilteredSSCCs = Filter.DoneFilter.FilteredSSCCs
                        };
                        break;
                    case DeliveryCheckType.Issues:
                        SubFilter = new DeliveryCheckSubFilterViewModel
                        {
                            SearchString = Filter.IssueFilter.SearchString,
                            TempZones = Filter.IssueFilter.TempZones,
                            SSCCGroups = Filter.IssueFilter.SSCCGroups,
                            FilteredSSCCs = Filter.IssueFilter.FilteredSSCCs
                        };
                        break;
                }
            }
            // Computes the initial count so the page shows a number before the user changes
            // anything.
            UpdateFilterCount();
        }

        public async Task Search()
        {
            // Writes the edited sub-filter back into the slot it came from in Init, so the other
            // two types' filters stay as they were; an unknown Type changes nothing but still
            // navigates back.
            switch (Filter.Type)
            {
                case DeliveryCheckType.Check:
                    Filter.CheckFilter = SubFilter;
                    break;
                case DeliveryCheckType.Done:
                    Filter.DoneFilter = SubFilter;
                    break;
                case DeliveryCheckType.Issues:
                    Filter.IssueFilter = SubFilter;
                    break;
                default:
                    break;
            }

            await Back(Filter);
        }

        public void ResetFilter()
        {
            // Resets every criterion that UpdateFilterCount tests: text, temperature zones and the
            // SSCC list.
            SubFilter.SearchString = string.Empty;

            foreach (var zone in SubFilter.TempZones)
                zone.IsActive = false;
            SubFilter.FilteredSSCCs.Clear();

            // SSCCGroups is a dictionary whose values are sequences. SelectMany flattens them so
            // every group entry is deselected, keeping the checkboxes consistent with the cleared
            // FilteredSSCCs.
            foreach (var sscc in SubFilter.SSCCGroups.Values.SelectMany(a => a))
                sscc.IsSelected = false;

            // The SubFilter instance itself is unchanged, so this explicit notification is what
            // refreshes bindings after the in-place edits.
            RaisePropertyChanged(nameof(SubFilter));
            UpdateFilterCount();
        }

        void ToggleTemperatureZone(TemperatureZoneViewModel tempZone)
        {
            // Looks up the zone by Key in SubFilter's own list rather than using the command
            // parameter directly. If no key matches, nothing toggles, but the count is still
            // recomputed.
            var zone = SubFilter.TempZones.FirstOrDefault(z => z.Key == tempZone.Key);
            if (zone != null)
            {
                zone.IsActive = !zone.IsActive;
                RaisePropertyChanged(nameof(zone.IsActive));
            }

            RaisePropertyChanged(nameof(SubFilter));
            UpdateFilterCount();
        }

        void ToggleSSCC(SSCCGroupViewModel sscc)
        {
            // FilteredSSCCs is kept in sync by testing list membership rather than IsSelected, so
            // a code already present is removed and an absent one is added.
            sscc.IsSelected = !sscc.IsSelected;

            if (SubFilter.FilteredSSCCs.Contains(sscc.SSCC))
                SubFilter.FilteredSSCCs.Remove(sscc.SSCC);
            else
                SubFilter.FilteredSSCCs.Add(sscc.SSCC);

            RaisePropertyChanged(nameof(Filter));
            RaisePropertyChanged(nameof(SubFilter));
            UpdateFilterCount();
        }

        void UpdateFilterCount()
        {
            int count = 0;
            // With no TempGroups, the count stays 0.
            if (Filter.TempGroups != null)
            {
                // Checks whether any criterion is active: search text, selected SSCCs or an active
                // zone. If none is active, the filtered branch is skipped and every item is
                // counted.
                if (!string.IsNullOrEmpty(SubFilter.SearchString) || SubFilter.FilteredSSCCs.Any() || SubFilter.TempZones.Any(z => z.IsActive))
                {
                    foreach (var item in Filter.TempGroups)
                    {
                        count += item.Items.Count(x =>
                        {
                            // The zone test applies only when at least one zone is active; the
                            // product's DistTempGrpKey must then equal the Key of an active zone.
                            if (!SubFilter.TempZones.All(z => z.IsActive == false) && !SubFilter.TempZones.Any(z => z.IsActive && x.DeliveryLine.Product.DistTempGrpKey == z.Key))
                                return false;

                            // An empty SSCC list accepts every item; otherwise the item's Sscc
                            // must be in the list.
                            if (SubFilter.FilteredSSCCs.Count > 0 && !SubFilter.FilteredSSCCs.Contains(x.Sscc))
                                return false;

                            // Case-insensitive substring match against LongDescr, DisplaySuKey
                            // (skipped when empty) and SuKey. An empty search string matches every
                            // item, so zone or SSCC filters alone decide the result.
                            if (x.DeliveryLine.Product.LongDescr.ToLowerInvariant().Contains(SubFilter.SearchString.ToLowerInvariant()) ||
                                (!string.IsNullOrEmpty(x.DeliveryLine.Product.DisplaySuKey) && x.DeliveryLine.Product.DisplaySuKey.ToLowerInvariant().Contains(SubFilter.SearchString.ToLowerInvariant())) ||
                                x.DeliveryLine.Product.SuKey.ToLowerInvariant().Contains(SubFilter.SearchString.ToLowerInvariant()))

                                return true;
                            return false;
                        });
                    }
                }
                else
                {
                    foreach (var item in Filter.TempGroups)
                    {
                        // Example: two groups with 3 and 5 items and no active criteria give
                        // FilterCount 8.
                        count += item.Items.Count;
                    }
                }
            }

            FilterCount = count;
        }
    }
}
