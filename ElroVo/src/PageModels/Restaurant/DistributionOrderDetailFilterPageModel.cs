/*
 * Drives a filter screen for distribution order lines. Init copies the caller's filter into a
 * working Filter, builds the sort options, and builds a name-sorted list of display groups from
 * lookup data. The toggle commands edit that working copy, and UpdateFilterCount recounts the
 * matching lines after each change. Search hands the working copy back to the previous page. Back
 * returns null and first restores the temperature zone states recorded in Init, because the zone
 * objects are shared with the caller rather than copied.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using FormsToolkit;
using ElroVo.ViewModels;
using ElroVo.ViewModels.Filters;
using Talteto.Models.Enums;
using Talteto.Shared.Controls;
using Talteto.Shared.Services.Interfaces;
using MvvmHelpers;
using Xamarin.Forms;

namespace ElroVo.PageModels.Restaurant
{
    public class DistributionOrderDetailFilterPageModel : BasePageModel
    {
        /// <summary>
        /// Used only in Init, to fetch the names for material detail groups.
        /// </summary>
        readonly ILookupService _lookupService;

        /// <summary>
        /// Working copy that the commands edit. Init and ResetFilter replace it whole, so bindings
        /// must follow the Filter change notification, not the old instance.
        /// </summary>
        DistributionOrderLineFilterViewModel _filter = new DistributionOrderLineFilterViewModel();

        /// <summary>
        /// Pairs each shared zone with its IsActive value at Init time. It stays null when Init
        /// gets no filter or the filter has no zones, and then Back restores nothing.
        /// </summary>
        List<KeyValuePair<TemperatureZoneViewModel, bool>> _initialZoneStates;

        public DistributionOrderLineFilterViewModel Filter
        {
            get => _filter;
            set
            {
                if (Equals(_filter, value)) return;
                _filter = value;
                RaisePropertyChanged(nameof(Filter));
            }
        }

        ICommand toggleTemperatureZoneCommand;
        public ICommand ToggleTemperatureZoneCommand
        {
            get => toggleTemperatureZoneCommand;
            set
            {
                if (Equals(toggleTemperatureZoneCommand, value)) return;
                toggleTemperatureZoneCommand = value;
                RaisePropertyChanged(nameof(ToggleTemperatureZoneCommand));
            }
        }

        ICommand toggleMaterialGroupCommand;

        public ICommand ToggleMaterialGroupCommand
        {
            get => toggleMaterialGroupCommand;
            set
            {
                if (Equals(toggleMaterialGroupCommand, value)) return;
                toggleMaterialGroupCommand = value;
                RaisePropertyChanged(nameof(ToggleMaterialGroupCommand));
            }
        }

        ICommand toggleQuantityCommand;
        public ICommand ToggleQuantityCommand
        {
            get => toggleQuantityCommand;
            set
            {
                if (Equals(toggleQuantityCommand, value)) return;
                toggleQuantityCommand = value;
                RaisePropertyChanged(nameof(ToggleQuantityCommand));
            }
        }

        ICommand searchCommand;
        public ICommand SearchCommand
        {
            get => searchCommand;
            set
            {
                if (Equals(searchCommand, value)) return;
                searchCommand = value;
                RaisePropertyChanged(nameof(SearchCommand));
            }
        }

        ObservableRangeCollection<DisplayGroupViewModel> _displayGroups = new ObservableRangeCollection<DisplayGroupViewModel>();
        public ObservableRangeCollection<DisplayGroupViewModel> DisplayGroups
        {
            get => _displayGroups;
            set
            {
                if (Equals(_displayGroups, value)) return;
                _displayGroups = value;
                RaisePropertyChanged(nameof(DisplayGroups));
            }
        }

        /// <summary>
        /// Set only by UpdateFilterCount; it is the number of order lines that the current working
        /// filter lets through.
        /// </summary>
        int filterCount;
        public int FilterCount
        {
            get => filterCount;
            set
            {
                if (filterCount == value) return;
                filterCount = value;
                RaisePropertyChanged(nameof(FilterCount));
            }
        }

        ObservableCollection<SortOption> sortOptions;
        public ObservableCollection<SortOption> SortOptions
        {
            get => sortOptions;
            set
            {
                if (Equals(sortOptions, value)) return;
                sortOptions = value;
                RaisePropertyChanged(nameof(SortOptions));
            }
        }

        public DistributionOrderDetailFilterPageModel(ILookupService lookupService)
        {
            _lookupService = lookupService;

            ToggleTemperatureZoneCommand = new Command<TemperatureZoneViewModel>(ToggleTemperatureZone);
            ToggleMaterialGroupCommand = new Command<DisplayGroupViewModel>(ToggleMaterialGroup);
            ToggleQuantityCommand = new Command<string>(ToggleQuantity);
            // SecondaryCommand comes from the base page model and is bound here to clearing the
            // filter.
            SecondaryCommand = new Command(ResetFilter);
            // The lambda awaits Search, so the page is popped only after the filter has been
            // handed over.
            SearchCommand = new Command(async x => await Search());
        }

        /// <summary>
        /// Because this is async void, the caller cannot await it. The display groups are added
        /// only after the lookup call completes, so the page can appear before they do.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);
            if (initData is DistributionOrderLineFilterViewModel viewModelFilter)
            {
                // The zones are shared with the caller, so their states are kept for Back to restore.
                _initialZoneStates = viewModelFilter.TempZones?.Select(z => new KeyValuePair<TemperatureZoneViewModel, bool>(z, z.IsActive)).ToList();

                // The three string and line lists are copied, so group edits reach the caller only
                // through Search. TempZones and its zone objects are shared, which is why
                // _initialZoneStates exists.
                Filter = new DistributionOrderLineFilterViewModel
                {
                    SortField = viewModelFilter.SortField,
                    SortDirection = viewModelFilter.SortDirection,
                    SearchString = viewModelFilter.SearchString,
                    TempZones = viewModelFilter.TempZones,
                    IsEqualToZero = viewModelFilter.IsEqualToZero,
                    IsNotEqualToZero = viewModelFilter.IsNotEqualToZero,
                    DisplayGroups = new List<string>(viewModelFilter.DisplayGroups),
                    FilteredDisplayGroups = new List<string>(viewModelFilter.FilteredDisplayGroups),
                    OrderLines = new List<DistributionOrderLineViewModel>(viewModelFilter.OrderLines)
                };

                SortOptions = new ObservableCollection<SortOption>();
                // Distinct drops repeated enum values, since GetValues returns one entry per name.
                // Only the option matching the caller's SortField carries the caller's direction;
                // every other option starts at None.
                foreach (var option in ((OrderSortOption[])Enum.GetValues(typeof(OrderSortOption))).Distinct())
                    SortOptions.Add(new SortOption(option, GetTranslationForKey($"distributionorderdetailfilter.field.{option.ToString().ToLowerInvariant()}.label"), option == viewModelFilter.SortField ? viewModelFilter.SortDirection : SortDirection.None));

                UpdateFilterCount();

                DisplayGroups.Clear();

                // The key match ignores case by lowercasing it. When no entry matches, or the
                // match has no values, the check below skips it and no groups are listed.
                var lookup = (await _lookupService.GetLookupData(false)).FirstOrDefault(x => x.Key.ToLowerInvariant() == "materialdetailgroup");

                var displayGroups = new List<DisplayGroupViewModel>();

                if (lookup.Value != null && lookup.Value.Any())
                {
                    // Only the ids already on the filter become rows. An id missing from the
                    // lookup gets a null Name, and the row starts selected when the id is in
                    // FilteredDisplayGroups.
                    foreach (var id in Filter.DisplayGroups)
                    {
                        displayGroups.Add(new DisplayGroupViewModel()
                        {
                            Id = id,
                            Name = lookup.Value.FirstOrDefault(x => x.Key == id)?.Value,
                            IsSelected = Filter.FilteredDisplayGroups.Contains(id)
                        });
                    }
                }

                // OrderBy uses the default string comparer, so rows with a null Name sort first.
                DisplayGroups.AddRange(displayGroups.OrderBy(x => x.Name));
            }
        }

        /// <summary>
        /// The row's IsSelected flag and the id's membership in FilteredDisplayGroups flip
        /// separately. They stay in step because Init sets both from the same list.
        /// </summary>
        void ToggleMaterialGroup(DisplayGroupViewModel displayGroup)
        {
            displayGroup.IsSelected = !displayGroup.IsSelected;
            if (Filter.FilteredDisplayGroups.Contains(displayGroup.Id))
            {
                Filter.FilteredDisplayGroups.Remove(displayGroup.Id);
            }
            else
            {
                Filter.FilteredDisplayGroups.Add(displayGroup.Id);
            }
            RaisePropertyChanged(nameof(Filter));
            UpdateFilterCount();
        }

        /// <summary>
        /// The string "0" flips the equal-to-zero flag, and any other value flips the
        /// not-equal-to-zero flag. With both flags on, every line passes the quantity test.
        /// </summary>
        void ToggleQuantity(string quantity)
        {
            if (quantity == "0")
            {
                Filter.IsEqualToZero = !Filter.IsEqualToZero;
            }
            else
            {
                Filter.IsNotEqualToZero = !Filter.IsNotEqualToZero;
            }
            RaisePropertyChanged(nameof(Filter));
            UpdateFilterCount();
        }

        void ToggleTemperatureZone(TemperatureZoneViewModel tempZone)
        {
            // Matches by Key inside Filter.TempZones instead of flipping the passed object. An
            // unknown key changes nothing, but the count is still rerun.
            TemperatureZoneViewModel tempZoneFilter = Filter.TempZones.FirstOrDefault(z => z.Key == tempZone.Key);
            if (tempZoneFilter != null)
            {
                tempZoneFilter.IsActive = !tempZoneFilter.IsActive;
            }
            RaisePropertyChanged(nameof(Filter));
            UpdateFilterCount();
        }

        void ResetFilter()
        {
            // Zones are cleared on the shared objects before Filter is replaced. Back can still
            // restore them from _initialZoneStates.
            foreach (var z in Filter.TempZones)
            {
                z.IsActive = false;
            }

            // The new instance keeps the lines, zones and the full group list. The search text,
            // sort and quantity flags fall back to the instance's defaults.
            Filter = new DistributionOrderLineFilterViewModel
            {
                OrderLines = Filter.OrderLines,
                TempZones = Filter.TempZones,
                DisplayGroups = new List<string>(Filter.DisplayGroups),
                FilteredDisplayGroups = new List<string>()
            };

            RaisePropertyChanged(nameof(Filter));

            // The rows are cleared by hand because the new FilteredDisplayGroups list is empty and
            // the rows do not read it.
            foreach (var displayGroup in DisplayGroups)
            {
                displayGroup.IsSelected = false;
            }

            MessagingService.Current.SendMessage("FilterDeleted");
            
            UpdateFilterCount();
            RaisePropertyChanged(nameof(Filter));
        }

        void UpdateFilterCount()
        {
            // With no order lines, FilterCount keeps its previous value.
            if (Filter.OrderLines == null) return;
            var count = Filter.OrderLines.Count;
            // A line counts when all hold: its description holds the search text, no zone is
            // active or its zone is, no group is selected or its group is, and no quantity flag is
            // on or one flag matches its revised amount.
            count = Filter.OrderLines.Count(x =>
                Filter.ProductNameSearchString(x.Product.LongDescription) &&
                Filter.IsTemperatureZoneSelected(x.Product.DistTempGrpKey) &&
                (Filter.FilteredDisplayGroups == null || Filter.FilteredDisplayGroups.Count == 0 || Filter.FilteredDisplayGroups.Contains(x.DisplayGroupId)) &&
                ((!Filter.IsEqualToZero && !Filter.IsNotEqualToZero) ||
                 (Filter.IsEqualToZero && x.RevisedAmount == 0) ||
                 (Filter.IsNotEqualToZero && x.RevisedAmount != 0))
            );

            FilterCount = count;
        }

        async Task Search()
        {
            // Passes the working copy itself, with any zone changes already applied to the shared
            // objects.
            await PopPageModel(Filter, true);
        }

        protected override async Task Back(object data)
        {
            // Undoes zone toggles and resets made on this page, since those changed the caller's
            // own zone objects. Null is popped, so the caller keeps its previous filter.
            if (_initialZoneStates != null)
            {
                foreach (var state in _initialZoneStates)
                {
                    state.Key.IsActive = state.Value;
                }
            }
            await PopPageModel(null, true);
        }
    }
}
