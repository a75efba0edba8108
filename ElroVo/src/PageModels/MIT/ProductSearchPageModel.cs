/*
 * Searches the products of a counting list received in Init and returns the tapped product through
 * Back. While the view is visible, SearchText changes are caught from PropertyChanged, throttled
 * to 300 ms and moved onto the captured synchronization context before filtering. An empty search
 * shows the full list again. Otherwise FilteringModel becomes a new list holding only the
 * locations whose products' names contain the text, ignoring case.
 */
using Talteto.Shared.Helpers;
using ElroVo.Mappings;
using ElroVo.ViewModels.MIT.CountingInfo;
using MvvmHelpers.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Windows.Input;

namespace ElroVo.PageModels.MIT
{
	public class ProductSearchPageModel : BasePageModel
	{
		/// <summary>
		/// Created in ViewIsAppearing and disposed in ViewIsDisappearing, so filtering only runs
		/// while the page is visible.
		/// </summary>
		private IDisposable _propSubscription;

		private CountingListModel _countingListModel;
		public CountingListModel CountingListModel
		{
			get => _countingListModel;
			set
			{
				if (Equals(_countingListModel, value)) return;
				_countingListModel = value;
				RaisePropertyChanged(nameof(CountingListModel));
			}
		}

		private CountingListModel _filteringModel;
		public CountingListModel FilteringModel
		{
			get => _filteringModel;
			set
			{
				if (Equals(_filteringModel, value)) return;
				_filteringModel = value;
				RaisePropertyChanged(nameof(FilteringModel));
			}
		}

		private string _searchText;
		public string SearchText
		{
			get => _searchText;
			set
			{
				if (string.Equals(_searchText, value, StringComparison.Ordinal)) return;
				_searchText = value;
				RaisePropertyChanged(nameof(SearchText));
			}
		}

		public ICommand SelectProductCommand { get; }

		public ProductSearchPageModel()
		{
			SelectProductCommand = new Command<CountingProductModel>(SelectProduct);
		}

		/// <summary>
		/// The tapped product is handed to Back as the returned data.
		/// </summary>
		private async void SelectProduct(CountingProductModel model)
		{
			await Back(model);
		}

		private void ApplyFilter(string searchText)
		{
			try
			{
				if (string.IsNullOrEmpty(searchText))
				{
					FilteringModel = CountingListModel;
					return;
				}

				FilterLocations(searchText);
			}
			catch (Exception e)
			{
				// The search text is attached to the error report; FilteringModel keeps its
				// previous value.
				_errorReportingService.ReportError(e, new Dictionary<string, string>
				{
					{ "searchText", searchText },
				});
			}
		}

		private void FilterLocations(string searchText)
		{
			// Each location is rebuilt with the same Key and Id but only its matching products,
			// and locations left empty are dropped. Searching "bolt" over A{"Bolt M6","Nut"} and
			// B{"Washer"} keeps only A with "Bolt M6". The new list model has only Locations set.
			var newLocations = CountingListModel.Locations.Select(location =>
				new CountingLocationModel(location.Key, location.Id, new List<CountingProductModel>(FilterProducts(searchText, location)))
			);

			FilteringModel = new CountingListModel
			{
				Locations = new ObservableCollection<CountingLocationModel>(newLocations.Where(x => x.Any()))
			};
		}

		private IEnumerable<CountingProductModel> FilterProducts(string searchText, CountingLocationModel location)
		{
			// Both sides are lowercased before Contains, so matching ignores case; products with a
			// null Name never match.
			return location?.Items
				?.Where(i => i.Name?.ToLower()?.Contains(searchText.ToLower()) ?? false);
		}

		public override void Init(object initData)
		{
			base.Init(initData);

			if (initData is CountingListModel countingListModel)
			{
				// Both start as the same instance, so the unfiltered list shows until a search is
				// typed.
				CountingListModel = countingListModel;
				FilteringModel = countingListModel;
			}
		}

		protected override void ViewIsAppearing(object sender, EventArgs e)
		{
			base.ViewIsAppearing(sender, e);
			// Throttle emits only after 300 ms with no further SearchText change, so typing "abc"
			// quickly filters once; ObserveOn returns the callback to the context captured here,
			// and the current SearchText is read rather than the event args.
			_propSubscription = Observable
				.FromEventPattern<PropertyChangedEventHandler, PropertyChangedEventArgs>(
					h => PropertyChanged += h,
					h => PropertyChanged -= h
				)
				.Where(pattern => pattern.EventArgs.PropertyName == nameof(SearchText))
				.Throttle(TimeSpan.FromMilliseconds(300))
				.ObserveOn(SynchronizationContext.Current)
				.Subscribe(arg => ApplyFilter(SearchText));
		}

		protected override void ViewIsDisappearing(object sender, EventArgs e)
		{
			base.ViewIsDisappearing(sender, e);
			_propSubscription?.Dispose();
		}
	}
}
