/*
 * Lets the user edit a product-catalog filter on a working copy of the filter passed in, and shows
 * how many products that copy would match. Init copies the incoming filter, builds the sort
 * options and loads display groups from the lookup service. Each toggle command changes one
 * criterion, recounts through UpdateFilterCount and records a tracking event. Search pops the page
 * returning the edited filter, while Back pops with null. The temperature zone objects are shared
 * with the caller's filter rather than copied, so Back restores their IsActive values from a
 * snapshot taken in Init.
 */
using FreshMvvm;
using FFImageLoading.Helpers;
using Talteto.Models.Enums;
using Talteto.Models.Shared.Masterdata;
using Talteto.Models.Shared.Products;
using Talteto.Shared.Controls;
using Talteto.Shared.Services.Interfaces;
using ElroVo.ViewModels;
using ElroVo.ViewModels.Filters;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using FormsToolkit;
using System.Collections.Specialized;
using MvvmHelpers;

namespace ElroVo.PageModels.Restaurant
{
	public class ProductCatalogFilterPageModel : BasePageModel
	{
		/// <summary>
		/// Working filter. Init and ResetFilter replace it, while the toggles change it in place
		/// and so raise "Filter" themselves, because this setter only notifies when a different
		/// instance is assigned.
		/// </summary>
		ProductCatalogFilterViewModel _filter = new ProductCatalogFilterViewModel();
		public ProductCatalogFilterViewModel Filter {
			get { return _filter; }
			set {
				if (object.Equals(_filter, value))
					return;
				_filter = value;
				RaisePropertyChanged("Filter");
			}
		}

		/// <summary>
		/// Rebuilt by SetDisplayGroups. Each item's IsSelected mirrors whether its Id is in
		/// Filter.FilteredDisplayGroups.
		/// </summary>
		ObservableRangeCollection<DisplayGroupViewModel> _displayGroups = new ObservableRangeCollection<DisplayGroupViewModel>();
		public ObservableRangeCollection<DisplayGroupViewModel> DisplayGroups {
			get { return _displayGroups; }
			set {
				if (object.Equals(_displayGroups, value))
					return;
				_displayGroups = value;
				RaisePropertyChanged("DisplayGroups");
			}
		}

		ObservableCollection<SortOption> _sortOptions;
		public ObservableCollection<SortOption> SortOptions {
			get { return _sortOptions; }
			set {
				if (object.Equals(_sortOptions, value))
					return;
				_sortOptions = value;
				RaisePropertyChanged("SortOptions");
			}
		}

		/// <summary>
		/// Number of products in Filter.Products that pass every current criterion, as computed by
		/// UpdateFilterCount.
		/// </summary>
		int _filterCount;
		public int FilterCount {
			get { return _filterCount; }
			set {
				if (_filterCount == value)
					return;
				_filterCount = value;
				RaisePropertyChanged("FilterCount");
			}
		}

		ICommand _toggleTemperatureZoneCommand;
		public ICommand ToggleTemperatureZoneCommand {
			get { return _toggleTemperatureZoneCommand; }
			set {
				if (object.Equals(_toggleTemperatureZoneCommand, value))
					return;
				_toggleTemperatureZoneCommand = value;
				RaisePropertyChanged("ToggleTemperatureZoneCommand");
			}
		}

		ICommand _toggleCanBeOrderedCommand;
		public ICommand ToggleCanBeOrderedCommand {
			get { return _toggleCanBeOrderedCommand; }
			set {
				if (object.Equals(_toggleCanBeOrderedCommand, value))
					return;
				_toggleCanBeOrderedCommand = value;
				RaisePropertyChanged("ToggleCanBeOrderedCommand");
			}
		}

		ICommand _toggleIsPushedCommand;
		public ICommand ToggleIsPushedCommand {
			get { return _toggleIsPushedCommand; }
			set {
				if (object.Equals(_toggleIsPushedCommand, value))
					return;
				_toggleIsPushedCommand = value;
				RaisePropertyChanged("ToggleIsPushedCommand");
			}
		}

		ICommand _toggleIsForecastedCommand;
		public ICommand ToggleIsForecastedCommand {
			get { return _toggleIsForecastedCommand; }
			set {
				if (object.Equals(_toggleIsForecastedCommand, value))
					return;
				_toggleIsForecastedCommand = value;
				RaisePropertyChanged("ToggleIsForecastedCommand");
			}
		}

		ICommand _toggleMaterialGroupCommand;
		public ICommand ToggleMaterialGroupCommand {
			get { return _toggleMaterialGroupCommand; }
			set {
				if (object.Equals(_toggleMaterialGroupCommand, value))
					return;
				_toggleMaterialGroupCommand = value;
				RaisePropertyChanged("ToggleMaterialGroupCommand");
			}
		}

		ICommand _searchCommand;
		public ICommand SearchCommand {
			get { return _searchCommand; }
			set {
				if (object.Equals(_searchCommand, value))
					return;
				_searchCommand = value;
				RaisePropertyChanged("SearchCommand");
			}
		}

		readonly ILookupService _lookupService;

		// Zone states as passed in, put back when the page is left without applying.
		List<KeyValuePair<TemperatureZoneViewModel, bool>> _initialZoneStates;


		/// <summary>
		/// SecondaryCommand comes from the base page model and is bound here to ResetFilter.
		/// </summary>
		public ProductCatalogFilterPageModel(ILookupService lookupService)
		{
			ToggleTemperatureZoneCommand = new Command<TemperatureZoneViewModel>(ToggleTemperatureZone);
			ToggleCanBeOrderedCommand = new Command<bool>(ToggleCanBeOrdered);
			ToggleIsPushedCommand = new Command<bool>(ToggleIsPushed);
			ToggleIsForecastedCommand = new Command<bool>(ToggleIsForecasted);
			ToggleMaterialGroupCommand = new Command<DisplayGroupViewModel>(ToggleMaterialGroup);

			SecondaryCommand = new Command(async (x) => await ResetFilter());
			SearchCommand = new Command(async (x) => await Search());

			_lookupService = lookupService;
		}

		/// <summary>
		/// Does nothing beyond the base Init unless initData is a ProductCatalogFilterViewModel.
		/// FilteredDisplayGroups and Products are copied into new lists, so both must be non-null,
		/// because the List constructor throws on null; TempZones is the same list as the caller's.
		/// </summary>
		public override async void Init(object initData)
		{
			base.Init(initData);

			if (initData is ProductCatalogFilterViewModel filter)
			{
				// Snapshot of each zone's IsActive, taken before any toggle. Back uses it to undo
				// changes made to the shared zone objects.
				_initialZoneStates = filter.TempZones?.Select(z => new KeyValuePair<TemperatureZoneViewModel, bool>(z, z.IsActive)).ToList();
				Filter = new ProductCatalogFilterViewModel()
				{
					CanBeOrdered = filter.CanBeOrdered,
					FilteredDisplayGroups = new List<string>(filter.FilteredDisplayGroups),
					TempZones = filter.TempZones,
					IsForecasted = filter.IsForecasted,
					IsPushed = filter.IsPushed,
					Products = new List<Product>(filter.Products),
					SearchString = filter.SearchString,
					SortDirection = filter.SortDirection,
					SortField = filter.SortField,

				};

				SortOptions = new ObservableCollection<SortOption>();
				// Adds one option per enum value, with a translation key made from the lowercased
				// value name. Only the value matching the incoming SortField carries its
				// SortDirection; every other option starts Unsorted.
				foreach (ProductCatalogSortOption option in Enum.GetValues(typeof(ProductCatalogSortOption)))
					SortOptions.Add(new SortOption(option, GetTranslationForKey("productcatalogfilter.field." + option.ToString().ToLowerInvariant() + ".label"), option == filter.SortField ? filter.SortDirection : SortDirection.Unsorted));

				// The count depends only on Filter, so it can be computed before the display
				// groups finish loading.
				UpdateFilterCount();
				await SetDisplayGroups();
			}
		}

		/// <summary>
		/// Puts back the zone states captured in Init, which undoes both zone toggles and
		/// ResetFilter's clearing, then returns null so the caller receives no filter.
		/// </summary>
		protected override async Task Back(object data)
		{
			if (_initialZoneStates != null)
				foreach (var s in _initialZoneStates)
					s.Key.IsActive = s.Value;
			await PopPageModel(null, true);
		}

		async Task Search()
		{
			// Hands the working copy back to the caller.
			await PopPageModel(Filter, true);
		}

		async Task SetDisplayGroups()
		{
			// Cleared first so a repeated call, for example from ResetFilter, does not duplicate
			// the groups.
			DisplayGroups.Clear();

			// The lookup key is matched case-insensitively against "materialdetailgroup".
			var displayGroups = (await _lookupService.GetLookupData()).FirstOrDefault(x => x.Key.ToLowerInvariant() == "materialdetailgroup");
			// Each entry's key becomes the group Id and its value the shown Name. The selection is
			// taken from the current filter, so after a reset every group starts unselected.
			var materialDisplayGroups = displayGroups.Value.Select(g => new DisplayGroupViewModel()
			{
				Id = g.Key,
				Name = g.Value,
				IsSelected = Filter.FilteredDisplayGroups.Contains(g.Key),
			});

			// Sorted by name and added in one batch.
			DisplayGroups.AddRange(materialDisplayGroups.OrderBy(x => x.Name), System.Collections.Specialized.NotifyCollectionChangedAction.Add);
		}

		/// <summary>
		/// Clears every shared zone and builds a fresh filter with no display groups and an empty
		/// search string. It keeps the products and the sort settings; the three flag criteria are
		/// not copied and so take the new view model's defaults. Exceptions are reported and not
		/// rethrown.
		/// </summary>
		async Task ResetFilter()
		{
			try
			{
				foreach (var z in Filter.TempZones)
					z.IsActive = false;

				Filter = new ProductCatalogFilterViewModel()
				{
					FilteredDisplayGroups = new List<string>(),
					TempZones = Filter.TempZones,
					Products = new List<Product>(Filter.Products),
					SearchString = string.Empty,
					SortDirection = Filter.SortDirection,
					SortField = Filter.SortField,
				};

				RaisePropertyChanged("Filter");
				await SetDisplayGroups();
				// Broadcasts "FilterDeleted" through the messaging service for any subscriber.
				FormsToolkit.MessagingService.Current.SendMessage("FilterDeleted");
				UpdateFilterCount();
				_trackerService.TrackEvent("assortment", "clear filters");
			}
			catch (Exception ex)
			{
				_errorReportingService.ReportError(ex);
			}
		}

		/// <summary>
		/// A product counts when all of the following hold. First, the search string appears,
		/// ignoring case, in LongDescr, in SuKey, or in a non-empty DisplaySuKey. Second, either no
		/// zone is active or the product's DistTempGrpKey equals the key of an active zone. Third,
		/// the group list is empty or contains its DetailSuGrpKey. Fourth, each flag is either null
		/// or equal to the product's value. SearchString must be non-null. Example: if only zone
		/// "4" is active, a product with DistTempGrpKey "7" is excluded.
		/// </summary>
		void UpdateFilterCount()
		{
			if (Filter.Products != null)
			{
				int count = Filter.Products.Count(x =>
												((x.LongDescr.ToLowerInvariant().Contains(Filter.SearchString.ToLowerInvariant()) ||
												   x.SuKey.ToLowerInvariant().Contains(Filter.SearchString.ToLowerInvariant()) ||
												   (!String.IsNullOrEmpty(x.DisplaySuKey) && x.DisplaySuKey.ToLowerInvariant().Contains(Filter.SearchString.ToLowerInvariant())))) &&
												   (Filter.TempZones.All(z => z.IsActive == false) || Filter.TempZones.Any(z => z.IsActive && x.DistTempGrpKey == z.Key)) &&
												  (Filter.FilteredDisplayGroups.Count == 0 || Filter.FilteredDisplayGroups.Contains(x.DetailSuGrpKey)) &&
												  ((Filter.CanBeOrdered == null || x.CanBeOrderedsw == Filter.CanBeOrdered) &&
												   (Filter.IsPushed == null || x.IsPushsw == Filter.IsPushed) &&
												   (Filter.IsForecasted == null || x.IsRopsw == Filter.IsForecasted)));

				FilterCount = count;

				RaisePropertyChanged("FilterCount");
			}
		}

		/// <summary>
		/// Three states. Pressing the value already set clears the flag to null, meaning no
		/// constraint; any other press sets the pressed value. For example, true then pressing true
		/// gives null, and null then pressing false gives false.
		/// </summary>
		void ToggleIsPushed(bool isPushed)
		{
			if (Filter.IsPushed == true && isPushed == true || Filter.IsPushed == false && isPushed == false)
				Filter.IsPushed = null;
			else
				Filter.IsPushed = isPushed;

			RaisePropertyChanged("Filter");
			UpdateFilterCount();

			// Only a resulting true logs "enable filter"; both false and null log "disable
			// filter".
			if (Filter.IsPushed == true)
				_trackerService.TrackEvent("assortment", "enable filter", "exceptions - ispushed", FilterCount);
			else
				_trackerService.TrackEvent("assortment", "disable filter", "exceptions - ispushed", FilterCount);
		}

		/// <summary>
		/// Same three-state toggle and tracking rule as ToggleIsPushed, applied to IsForecasted.
		/// </summary>
		void ToggleIsForecasted(bool isForecasted)
		{
			if (Filter.IsForecasted == true && isForecasted == true || Filter.IsForecasted == false && isForecasted == false)
				Filter.IsForecasted = null;
			else
				Filter.IsForecasted = isForecasted;

			RaisePropertyChanged("Filter");
			UpdateFilterCount();

			if (Filter.IsForecasted == true)
				_trackerService.TrackEvent("assortment", "enable filter", "exceptions - isforecasted", FilterCount);
			else
				_trackerService.TrackEvent("assortment", "disable filter", "exceptions - isforecasted", FilterCount);
		}

		/// <summary>
		/// Same three-state toggle and tracking rule, applied to CanBeOrdered.
		/// </summary>
		void ToggleCanBeOrdered(bool canbeOrdered)
		{
			if (Filter.CanBeOrdered == true && canbeOrdered == true || Filter.CanBeOrdered == false && canbeOrdered == false)
				Filter.CanBeOrdered = null;
			else
				Filter.CanBeOrdered = canbeOrdered;

			RaisePropertyChanged("Filter");
			UpdateFilterCount();

			if (Filter.CanBeOrdered == true)
				_trackerService.TrackEvent("assortment", "enable filter", "exceptions - canbeordered", FilterCount);
			else
				_trackerService.TrackEvent("assortment", "disable filter", "exceptions - canbeordered", FilterCount);
		}

		void ToggleTemperatureZone(TemperatureZoneViewModel tempZone)
		{
			// Looks the zone up by Key, so the argument may be a different instance; an unknown
			// key flips nothing but still recounts.
			var zone = Filter.TempZones.FirstOrDefault(z => z.Key == tempZone.Key);
			if (zone != null)
				zone.IsActive = !zone.IsActive;

			RaisePropertyChanged("Filter");
			UpdateFilterCount();

			// The event reads tempZone.IsActive after the flip. Keys other than "7", "4" and "2"
			// record no event.
			switch (tempZone.Key)
			{
				case "7":
					_trackerService.TrackEvent("assortment", tempZone.IsActive ? "enable filter" : "disable filter", "tempzones - isdry", FilterCount);
					break;
				case "4":
					_trackerService.TrackEvent("assortment", tempZone.IsActive ? "enable filter" : "disable filter", "tempzones - ischilled", FilterCount);
					break;
				case "2":
					_trackerService.TrackEvent("assortment", tempZone.IsActive ? "enable filter" : "disable filter", "tempzones - isfrozen", FilterCount);
					break;
			}
		}

		void ToggleMaterialGroup(DisplayGroupViewModel displayGroup)
		{
			try
			{
				// The flag and the list membership are flipped independently. They stay in step
				// because SetDisplayGroups derived IsSelected from that same list.
				displayGroup.IsSelected = !displayGroup.IsSelected;

				if (Filter.FilteredDisplayGroups.Contains(displayGroup.Id))
					Filter.FilteredDisplayGroups.Remove(displayGroup.Id);
				else
					Filter.FilteredDisplayGroups.Add(displayGroup.Id);

				RaisePropertyChanged("Filter");
				UpdateFilterCount();
			}
			catch (Exception ex)
			{
				_errorReportingService.ReportError(ex);
			}
		}
	}
}
