/*
 * Edits a delivery-line filter passed in through Init: sort options, temperature zones, material
 * display groups and quantity toggles. Init copies the incoming filter into Filter and shares its
 * temperature zone objects with the caller. It builds one sort option per enum value and resolves
 * display group names from lookup data. Each toggle mutates Filter, raises its change and
 * recomputes FilterCount. Search returns Filter to the previous page. Back undoes zone changes
 * from the snapshot taken in Init and returns null. Reset clears everything except the delivery
 * lines and the list of available display groups.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MvvmHelpers;
using ElroVo.ViewModels;
using Talteto.Shared.Controls;
using Talteto.Models.Enums;
using Talteto.Shared.Services.Interfaces;
using System.Windows.Input;
using Xamarin.Forms;
using System.Threading.Tasks;
using FormsToolkit;
using ElroVo.ViewModels.Filters;
using System.Collections.Specialized;

namespace ElroVo.PageModels.Restaurant
{
    public class DeliveryDetailFilterPageModel : BasePageModel
    {
        private Talteto.Shared.Services.Interfaces.ILookupService _lookupService;
        private DeliveryLineFilterViewModel _filter = new DeliveryLineFilterViewModel();

        /// <summary>
        /// Pairs each zone with the IsActive value it had at Init. It stays null when initData is
        /// not a filter or the filter has no zones, and then Back restores nothing.
        /// </summary>
        List<KeyValuePair<TemperatureZoneViewModel, bool>> _initialZoneStates;
        /// <summary>
        /// Counts delivery lines that pass the temperature zone selection only. Display group and
        /// quantity choices do not change it, even though their toggles recompute it.
        /// </summary>
        private int _filterCount;
        private ObservableCollection<SortOption> _sortOptions;
        private ObservableRangeCollection<DisplayGroupViewModel> _displayGroups = new ObservableRangeCollection<DisplayGroupViewModel>();
        private ICommand _toggleTemperatureZoneCommand;
        private ICommand _toggleMaterialGroupCommand;
        private ICommand _toggleQuantityCommand;
        private ICommand _searchCommand;

        #region Public properties
        public DeliveryLineFilterViewModel Filter
        {
            get => _filter;
            set
            {
                if (Equals(_filter, value)) return;
                _filter = value;
                RaisePropertyChanged(nameof(Filter));
            }
        }

        public int FilterCount {
            get => _filterCount;
            set
            {
                if (_filterCount == value) return;
                _filterCount = value;
                RaisePropertyChanged(nameof(FilterCount));
            }
        }
        public ObservableCollection<SortOption> SortOptions
        {
            get => _sortOptions;
            set
            {
                if (Equals(_sortOptions, value)) return;
                _sortOptions = value;
                RaisePropertyChanged(nameof(SortOptions));
            }
        }

        public ICommand ToggleTemperatureZoneCommand
        {
            get => _toggleTemperatureZoneCommand;
            set
            {
                if (Equals(_toggleTemperatureZoneCommand, value)) return;
                _toggleTemperatureZoneCommand = value;
                RaisePropertyChanged(nameof(ToggleTemperatureZoneCommand));
            }
        }


        public ICommand ToggleMaterialGroupCommand
        {
            get => _toggleMaterialGroupCommand;
            set
            {
                if (Equals(_toggleMaterialGroupCommand, value)) return;
                _toggleMaterialGroupCommand = value;
                RaisePropertyChanged(nameof(ToggleMaterialGroupCommand));
            }
        }

        public ICommand ToggleQuantityCommand
        {
            get => _toggleQuantityCommand;
            set
            {
                if (Equals(_toggleQuantityCommand, value)) return;
                _toggleQuantityCommand = value;
                RaisePropertyChanged(nameof(ToggleQuantityCommand));
            }
        }

        public ICommand SearchCommand
        {
            get => _searchCommand;
            set
            {
                if (Equals(_searchCommand, value)) return;
                _searchCommand = value;
                RaisePropertyChanged(nameof(SearchCommand));
            }
        }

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

        #endregion

        #region Constructor
        public DeliveryDetailFilterPageModel(Talteto.Shared.Services.Interfaces.ILookupService lookupService)
        {
            _lookupService = lookupService;

            ToggleTemperatureZoneCommand = new Command<TemperatureZoneViewModel>(ToggleTemperatureZone);
            ToggleMaterialGroupCommand = new Command<DisplayGroupViewModel>(ToggleMaterialGroup);
            ToggleQuantityCommand = new Command<string>(ToggleQuantity);
            // The secondary action resets the filter. SecondaryCommand is declared outside this
            // class.
            SecondaryCommand = new Command(ResetFilter);
            SearchCommand = new Command(async x => { await Search(); });
        }
        #endregion

        #region Public methods
        public override async void Init(object initData)
        {
            base.Init(initData);

            // Any other initData leaves the default Filter, no sort options and no display groups.
            if (initData is DeliveryLineFilterViewModel filter)
            {
                // The zones are shared with the caller, so their states are kept for Back to restore.
                _initialZoneStates = filter.TempZones?.Select(z => new KeyValuePair<TemperatureZoneViewModel, bool>(z, z.IsActive)).ToList();

                // The string and delivery-line lists are copied, so toggling groups here does not
                // touch the caller's lists. TempZones is the same instance, which is why the
                // snapshot above exists.
                Filter = new DeliveryLineFilterViewModel
                {
                    SortField = filter.SortField,
                    SortDirection = filter.SortDirection,
                    SearchString = filter.SearchString,
                    TempZones = filter.TempZones,
                    IsEqualToZero = filter.IsEqualToZero,
                    IsNotEqualToZero = filter.IsNotEqualToZero,
                    DisplayGroups = new List<string>(filter.DisplayGroups),
                    FilteredDisplayGroups = new List<string>(filter.FilteredDisplayGroups),
                    DeliveryLines = new List<Talteto.Models.Restaurant.Deliveries.DeliveryLine>(filter.DeliveryLines)
                };

                SortOptions = new ObservableCollection<SortOption>();
                // Distinct drops repeated values that Enum.GetValues returns for aliased members.
                // Each option gets its label from a key built from the lowercased member name, for
                // example "deliverydetailfilter.field.x.label" for a member X. Only the current
                // sort field keeps its direction; the others get None.
                foreach (DeliverySortOption sortOption in Enum.GetValues(typeof(DeliverySortOption)).Cast<DeliverySortOption>().Distinct())
                {
                    SortOptions.Add(new SortOption(sortOption,
                                                   GetTranslationForKey($"deliverydetailfilter.field.{sortOption.ToString().ToLowerInvariant()}.label"),
                                                   sortOption == filter.SortField ? filter.SortDirection : SortDirection.None));
                }

                UpdateFilterCount();

                DisplayGroups.Clear();
                // FirstOrDefault on key/value pairs yields a default pair with a null Value when
                // no "materialdetailgroup" key exists. The check below then leaves DisplayGroups
                // empty.
                var lookupData = (await _lookupService.GetLookupData()).FirstOrDefault(x => x.Key.ToLowerInvariant() == "materialdetailgroup");
                var displayGroups = new List<DisplayGroupViewModel>();
                if (lookupData.Value != null && lookupData.Value.Any())
                {
                    foreach (string value in Filter.DisplayGroups)
                    {
                        // Name is null when the lookup has no entry for the id. IsSelected
                        // reflects whether the id is already in the filtered list.
                        displayGroups.Add(new DisplayGroupViewModel { Id = value, Name = lookupData.Value.FirstOrDefault(x => x.Key == value)?.Value, IsSelected = Filter.FilteredDisplayGroups.Contains(value) });
                    }
                }
                // Groups are shown sorted by name.
                DisplayGroups.AddRange(displayGroups.OrderBy(x => x.Name), NotifyCollectionChangedAction.Add);
            }
        }

        /// <summary>
        /// IsSelected and list membership are flipped separately. They stay in step because Init
        /// and ResetFilter set both from the same FilteredDisplayGroups contents.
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
        /// The parameter "0" toggles the equal-to-zero option, and any other string toggles the
        /// not-equal-to-zero option.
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
            // The zone is matched by Key, so the command parameter need not be the same instance.
            // An unknown key changes nothing, but the change and count are still raised.
            var tempValue = Filter.TempZones.FirstOrDefault(z => z.Key == tempZone.Key);

            if (tempValue != null)
                tempValue.IsActive = !tempValue.IsActive;

            RaisePropertyChanged(nameof(Filter));
            UpdateFilterCount();
        }

        void ResetFilter()
        {
            // These are the caller's zone objects, so clearing them also affects the caller until
            // Back restores them from the snapshot.
            foreach (var item in Filter.TempZones)
            {
                item.IsActive = false;
            }

            // The new filter keeps the zones, delivery lines and available groups. Sort, search
            // string and quantity options fall back to the view model's defaults, and no groups
            // are filtered.
            Filter = new DeliveryLineFilterViewModel
            {
                TempZones = Filter.TempZones,
                DeliveryLines = Filter.DeliveryLines,
                DisplayGroups = new List<string>(Filter.DisplayGroups),
                FilteredDisplayGroups = new List<string>()
            };

            RaisePropertyChanged(nameof(Filter));

            foreach (DisplayGroupViewModel item in DisplayGroups)
            {
                item.IsSelected = false;
            }

            // Broadcasts that the filter was cleared, so subscribers elsewhere can react.
            MessagingService.Current.SendMessage("FilterDeleted");

            UpdateFilterCount();

            RaisePropertyChanged(nameof(Filter));
        }

        void UpdateFilterCount()
        {
            if (Filter.DeliveryLines != null)
            {
                var count = Filter.DeliveryLines.Count;

                // A line counts when no zone is active, or when an active zone's Key equals the
                // line product's DistTempGrpKey. Example: zones A (active) and B (inactive) count
                // only lines whose key is A; with none active, every line counts.
                count = Filter.DeliveryLines.Count(x => Filter.TempZones.All(z => !z.IsActive) || Filter.TempZones.Any(z => z.IsActive && x.Product.DistTempGrpKey == z.Key));    //  no temperature zone chosen OR filter result in selected zones

                FilterCount = count;
            }
        }

        async Task Search()
        {
            // Filter is passed as the data for the page being returned to.
            await PopPageModel(Filter, true);
        }

        protected override async Task Back(object data)
        {
            // Each zone's IsActive is put back to its Init value, undoing toggles and resets. Null
            // is then returned as the data, so the caller gets no filter.
            if (_initialZoneStates != null)
            {
                foreach (var state in _initialZoneStates)
                {
                    state.Key.IsActive = state.Value;
                }
            }
            await PopPageModel(null, true);
        }
        #endregion
    }
}
