/*
 * Backs a filter page for a customer order's lines. The user edits sort, search, temperature
 * zones, material display groups and zero/non-zero quantity flags, and sees how many lines would
 * match. Init builds a working filter from the caller's, and each Toggle method changes it and
 * then recounts with UpdateFilterCount. Search pops the page and returns the working filter, while
 * Back pops with null after restoring the caller's temperature zone flags. Reset clears every
 * criterion except sorting and broadcasts a FilterDeleted message.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using FormsToolkit;
using Talteto.Models.Enums;
using Talteto.Shared.Controls;
using Talteto.Shared.Services.Interfaces;
using ElroVo.ViewModels;
using ElroVo.ViewModels.Filters;
using MvvmHelpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Command = Xamarin.Forms.Command;
using ICommand = System.Windows.Input.ICommand;

namespace ElroVo.PageModels.Restaurant
{
	public class CustomerOrderDetailFilterPageModel : BasePageModel
	{
		private readonly ILookupService _lookupService;

		public CustomerOrderDetailFilterPageModel(ILookupService lookupService)
		{
			_lookupService = lookupService;

			ToggleTemperatureZoneCommand = new Command<TemperatureZoneViewModel>(ToggleTemperatureZone);
			ToggleMaterialGroupCommand = new Command<DisplayGroupViewModel>(ToggleMaterialGroup);
			ToggleQuantityCommand = new Command<string>(ToggleQuantity);
			SecondaryCommand = new Command(ResetFilter);
			SearchCommand = new Command(async x => await Search());
		}
		
		public CustomerOrderLineFilterViewModel Filter
		{
			get => _filter;
			set
			{
				if (Equals(_filter, value))
				{
					return;
				}

				_filter = value;
				RaisePropertyChanged();
			}
		}

		public ICommand ToggleTemperatureZoneCommand
		{
			get => _toggleTemperatureZoneCommand;
			set
			{
				if (Equals(_toggleTemperatureZoneCommand, value))
				{
					return;
				}

				_toggleTemperatureZoneCommand = value;
				RaisePropertyChanged();
			}
		}

		public ICommand ToggleMaterialGroupCommand
		{
			get => _toggleMaterialGroupCommand;
			set
			{
				if (Equals(_toggleMaterialGroupCommand, value))
				{
					return;
				}

				_toggleMaterialGroupCommand = value;
				RaisePropertyChanged();
			}
		}

		public ICommand ToggleQuantityCommand
		{
			get => _toggleQuantityCommand;
			set
			{
				if (Equals(_toggleQuantityCommand, value))
				{
					return;
				}

				_toggleQuantityCommand = value;
				RaisePropertyChanged();
			}
		}

		public ICommand SearchCommand
		{
			get => _searchCommand;
			set
			{
				if (Equals(_searchCommand, value))
				{
					return;
				}

				_searchCommand = value;
				RaisePropertyChanged();
			}
		}

		public ObservableRangeCollection<DisplayGroupViewModel> DisplayGroups
		{
			get => _displayGroups;
			set
			{
				if (Equals(_displayGroups, value))
				{
					return;
				}

				_displayGroups = value;
				RaisePropertyChanged();
			}
		}

		public int FilterCount
		{
			get => _filterCount;
			set
			{
				if (_filterCount == value)
				{
					return;
				}

				_filterCount = value;
				RaisePropertyChanged();
			}
		}

		public ObservableCollection<SortOption> SortOptions
		{
			get => _sortOptions;
			set
			{
				if (Equals(_sortOptions, value))
				{
					return;
				}
				_sortOptions = value;
				RaisePropertyChanged();
			}
		}

		public override async void Init(object initData)
		{
			base.Init(initData);

			if (initData is CustomerOrderLineFilterViewModel model)
			{
				// The lists are copied so toggles leave the caller's filter alone until Search.
				// TempZones is not copied; the caller's zone flags are recorded here and restored
				// on Back.
				var zoneStates = model.TempZones?.Select(z => new { Zone = z, z.IsActive }).ToList();
				// ToggleTemperatureZone and ResetFilter change these shared zone objects directly,
				// so this closure is what undoes them.
				_restoreTempZones = () => zoneStates?.ForEach(s => s.Zone.IsActive = s.IsActive);
				Filter = new CustomerOrderLineFilterViewModel
				         {
					         SortField = model.SortField,
					         SortDirection = model.SortDirection,
					         SearchString = model.SearchString,
					         TempZones = model.TempZones,
					         IsEqualToZero = model.IsEqualToZero,
					         IsNotEqualToZero = model.IsNotEqualToZero,
					         DisplayGroups = new List<string>(model.DisplayGroups),
					         FilteredDisplayGroups = new List<string>(model.FilteredDisplayGroups),
							 OrderLines = new List<CustomerOrderLineViewModel>(model.OrderLines)
				         };

				SortOptions = new ObservableCollection<SortOption>();

				// Adds one option per enum value; only the caller's current sort field keeps its
				// direction, and all others start at None. Each label key is built from the
				// lower-cased value name.
				foreach (var option in ((OrderSortOption[])System.Enum.GetValues(typeof(OrderSortOption))).Distinct())
				{
					SortOptions.Add(new SortOption(option,
					                               GetTranslationForKey("customerorderdetailfilter.field." + option.ToString().ToLowerInvariant() + ".label"),
					                               option == model.SortField ? model.SortDirection : SortDirection.None));
				}

				// Can run before the display groups load, because the count reads only the working
				// filter and not the DisplayGroups list.
				UpdateFilterCount();

				DisplayGroups.Clear();

				var lookups = await _lookupService.GetLookupData(false);

				// The lookup key is compared case-insensitively, and its values supply display
				// names for group ids.
				var materialDetailGroupLookup = lookups.FirstOrDefault(x => x.Key.ToLowerInvariant() == "materialdetailgroup");

				var list = new List<DisplayGroupViewModel>();
				if (materialDetailGroupLookup.Value.Any())
				{
					// Builds one row per group id in the filter; an id with no lookup entry gets a
					// null name, and a row starts selected when its id is already filtered.
					foreach (var id in Filter.DisplayGroups)
					{
						list.Add(new DisplayGroupViewModel
						         {
							         Id = id,
							         Name = materialDetailGroupLookup.Value.FirstOrDefault(x => x.Key == id)?.Value,
							         IsSelected = Filter.FilteredDisplayGroups.Contains(id)
						         });
					}
				}

				DisplayGroups.AddRange(list.OrderBy(x => x.Name), NotifyCollectionChangedAction.Add);
			}
		}

		private void ToggleMaterialGroup(DisplayGroupViewModel displayGroup)
		{
			// The row flag and the id list are flipped together so the checked rows match
			// FilteredDisplayGroups, which UpdateFilterCount reads.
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

		private void ToggleQuantity(string quantity)
		{
			// Only the string '0' toggles the equal-to-zero flag; any other parameter toggles the
			// non-zero flag.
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

		private void ToggleTemperatureZone(TemperatureZoneViewModel tempZone)
		{
			// Matches by Key within the working filter's zones, which are the caller's own
			// objects; an unknown key changes nothing, but the count is still refreshed.
			var temp = Filter.TempZones.FirstOrDefault(z => z.Key == tempZone.Key);

			if (temp != null)
			{
				temp.IsActive = !temp.IsActive;
			}

			RaisePropertyChanged(nameof(Filter));

			UpdateFilterCount();
		}
		
		private void ResetFilter()
		{
			// Zones are switched off in place because the new filter reuses the same zone list.
			foreach (var temp in Filter.TempZones)
			{
				temp.IsActive = false;
			}

			// Sorting and the group id list survive a reset, while search text, quantity flags and
			// selected groups are cleared.
			Filter = new CustomerOrderLineFilterViewModel
			         {
				         SortField = Filter.SortField,
				         SortDirection = Filter.SortDirection,
				         SearchString = string.Empty,
				         TempZones = Filter.TempZones,
				         IsEqualToZero = false,
				         IsNotEqualToZero = false,
				         DisplayGroups = new List<string>(Filter.DisplayGroups),
				         FilteredDisplayGroups = new List<string>(),
				         OrderLines = new List<CustomerOrderLineViewModel>(Filter.OrderLines)
			         };

			RaisePropertyChanged(nameof(Filter));

			// Rows must be unchecked separately because the new filter starts with an empty
			// FilteredDisplayGroups.
			foreach (var displayGroup in DisplayGroups)
			{
				displayGroup.IsSelected = false;
			}

			MessagingService.Current.SendMessage("FilterDeleted");

			UpdateFilterCount();

			RaisePropertyChanged(nameof(Filter));
		}

		private void UpdateFilterCount()
		{
			// Does nothing when OrderLines is null, so the previous count stays.
			if (Filter.OrderLines != null)
			{
				var count = Filter.OrderLines.Count;

				// A line counts only if it passes all four tests: search text in description,
				// DisplaySuKey or SuKey; no zone active or its product's zone active; no group
				// selected or its group selected; and neither quantity flag set or a set flag that
				// matches. Example: with both flags set, lines with quantity 0 and above 0 pass,
				// but a negative quantity fails.
				count = Filter.OrderLines.Count(x => (x.Product.LongDescription.ToLowerInvariant().Contains(Filter.SearchString.ToLowerInvariant())
				                                      || (!string.IsNullOrEmpty(x.Product.DisplaySuKey) && x.Product.DisplaySuKey.ToLowerInvariant().Contains(Filter.SearchString.ToLowerInvariant()))
				                                      || x.Product.SuKey.ToLowerInvariant().Contains(Filter.SearchString.ToLowerInvariant()))
				                                     && (Filter.TempZones.All(z => z.IsActive == false) || Filter.TempZones.Any(z => z.IsActive && x.Product.DistTempGrpKey == z.Key))
				                                     && (Filter.FilteredDisplayGroups.Count == 0 || Filter.FilteredDisplayGroups.Contains(x.DisplayGroupId))
				                                     && ((Filter.IsEqualToZero == false && Filter.IsNotEqualToZero == false) || (Filter.IsEqualToZero && x.QuantityToOrder == 0) || (Filter.IsNotEqualToZero && x.QuantityToOrder > 0)));

				FilterCount = count;
			}
		}

		private async Task Search()
		{
			// Hands the working filter back to the previous page as the returned data.
			await PopPageModel(Filter, true);
		}

		protected override async Task Back(object data)
		{
			// Undoes zone changes made on this page; when Init got no filter this is null and the
			// page just closes.
			_restoreTempZones?.Invoke();
			await PopPageModel(null, true);
		}
		
		private ICommand _toggleTemperatureZoneCommand;
		private ICommand _toggleMaterialGroupCommand;
		private ICommand _toggleQuantityCommand;
		private ICommand _searchCommand;
		/// <summary>
		/// Set by Init, it puts each of the caller's zones back to the IsActive value it had at
		/// Init.
		/// </summary>
		private System.Action _restoreTempZones;
		private int _filterCount;
		private CustomerOrderLineFilterViewModel _filter = new CustomerOrderLineFilterViewModel();
		private ObservableRangeCollection<DisplayGroupViewModel> _displayGroups = new ObservableRangeCollection<DisplayGroupViewModel>();
		private ObservableCollection<SortOption> _sortOptions;
	}
}
