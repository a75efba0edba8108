/*
 * Drives an inventory screen with two tabs that list files from the MIT file service, mapped to
 * FileViewModel: the working tab shows files not yet completed and the history tab shows completed
 * ones. Importing a file picks it from the device, saves it through the file service, appends it
 * to the working list and flashes a toast for three seconds. A failed import is reported and shows
 * the import error overlay. Pages opened from here hand data back through ReverseInit, which adds
 * a file, refreshes a file's counted total or reloads the working list after an upload.
 */
using Talteto.Models.MIT;
using Talteto.Shared.Controls.Overlays;
using Talteto.Shared.Helpers;
using ElroVo.Helpers;
using ElroVo.Mappings;
using ElroVo.Services.MIT;
using ElroVo.Services.MIT.DownloadedFileService;
using ElroVo.ViewModels.MIT;
using ElroVo.ViewModels.MIT.CountingInfo;
using MvvmHelpers.Commands;
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms.Internals;

namespace ElroVo.PageModels.MIT
{
	public class InventoryPageModel : BasePageModel
	{
		private readonly IDownloadFilePickerService _downloadFilePickerService;
		private readonly IMitFileService _mitFileService;
		/// <summary>
		/// Holds only files that are not completed; LoadWorkingFiles clears and refills this same
		/// instance rather than replacing it.
		/// </summary>
		private System.Collections.ObjectModel.ObservableCollection<FileViewModel> _inventoryCollection =
			new System.Collections.ObjectModel.ObservableCollection<FileViewModel>();
		public System.Collections.ObjectModel.ObservableCollection<FileViewModel> InventoryCollection
		{
			get => _inventoryCollection;
			private set
			{
				if (Equals(_inventoryCollection, value)) return;
				_inventoryCollection = value;
				RaisePropertyChanged(nameof(InventoryCollection));
			}
		}
		/// <summary>
		/// Holds completed files and is rebuilt each time the History tab is selected.
		/// </summary>
		public System.Collections.ObjectModel.ObservableCollection<FileViewModel> HistoryCollection { get; } =
			new System.Collections.ObjectModel.ObservableCollection<FileViewModel>();
		private InventoryTab _selectedTabCategory;
		public InventoryTab SelectedTab
		{
			get => _selectedTabCategory;
			set
			{
				if (_selectedTabCategory == value) return;
				_selectedTabCategory = value;
				RaisePropertyChanged(nameof(SelectedTab));
			}
		}
		private bool _isToastShown;
		public bool IsToastShown
		{
			get => _isToastShown;
			set
			{
				if (_isToastShown == value) return;
				_isToastShown = value;
				RaisePropertyChanged(nameof(IsToastShown));
			}
		}
		private Overlay _dialogOverlay;
		public Overlay DialogOverlay
		{
			get => _dialogOverlay;
			private set
			{
				if (Equals(_dialogOverlay, value)) return;
				_dialogOverlay = value;
				RaisePropertyChanged(nameof(DialogOverlay));
			}
		}
		private Overlay _importErrorOverlay;
		public Overlay ImportErrorOverlay
		{
			get => _importErrorOverlay;
			private set
			{
				if (Equals(_importErrorOverlay, value)) return;
				_importErrorOverlay = value;
				RaisePropertyChanged(nameof(ImportErrorOverlay));
			}
		}
		public ICommand ItemClickCommand { get; }
		public ICommand SelectFromDeviceCommand { get; }
		public ICommand ReuseRecentCommand { get; }
		public ICommand OpenDialogCommand { get; }
		public ICommand SelectTabCommand { get; }
		public ICommand HistoryItemClickCommand { get; }
		public ICommand CloseToastCommand { get; }

		public InventoryPageModel(IDownloadFilePickerService downloadFilePickerService, IMitFileService mitFileService)
		{
			_downloadFilePickerService = downloadFilePickerService;
			_mitFileService = mitFileService;
			ItemClickCommand = new Command<FileViewModel>(ItemClick);
			SelectFromDeviceCommand = new AsyncCommand(SelectFromDevice);
			ReuseRecentCommand = new Command(ReuseRecent);
			OpenDialogCommand = new Command(OpenDialog);
			SelectTabCommand = new Command<InventoryTab>(SelectTab);
			HistoryItemClickCommand = new Command<FileViewModel>(HistoryItemClick);
			CloseToastCommand = new Command(CloseToast);
		}

		private void CloseToast()
		{
			IsToastShown = false;
		}

		/// <summary>
		/// Returns Unit so the call can be wrapped in Observable.Return; it runs as soon as
		/// ShowAndCloseToast builds the pipeline, before anything subscribes.
		/// </summary>
		private Unit ShowToast()
		{
			IsToastShown = true;
			return Unit.Default;
		}

		private void ShowAndCloseToast(int delaySeconds)
		{
			// The toast is shown at once; Zip pairs that single value with the one timer tick, so
			// the sequence completes after delaySeconds and Finally hides the toast, e.g. 3 gives
			// about three seconds on screen. Closing it early via CloseToastCommand only means
			// Finally sets it false again later.
			Observable.Return(ShowToast())
				.Zip(
					Observable.Timer(TimeSpan.FromSeconds(delaySeconds)),
				(b, l) => l)
				.Finally(CloseToast)
				.Subscribe();
		}

		private void HistoryItemClick(FileViewModel item)
		{
			PushPageModel<CountingListPageModel>(item);
		}

		/// <summary>
		/// Only History and Working trigger a reload; any other tab value just updates SelectedTab.
		/// </summary>
		private void SelectTab(InventoryTab tab)
		{
			SelectedTab = tab;

			if (tab == InventoryTab.History)
				LoadHistory();

			if (tab == InventoryTab.Working)
				LoadWorkingFiles();
		}

		private void LoadHistory()
		{
			try
			{
				// Clearing first keeps repeated tab switches from duplicating entries; if the
				// query throws partway, the items added so far stay in the list.
				HistoryCollection.Clear();
				_mitFileService.All()
					.Where(file => file.IsCompleted)
					.Select(fileModel => fileModel.ToFileViewModel())
					.ForEach(item => HistoryCollection.Add(item));
			}
			catch (Exception ex)
			{
				_errorReportingService.ReportError(ex);
			}
		}

		private void OpenDialog()
		{
			ShowDialogOverlay();
		}

		/// <summary>
		/// A null picker result would throw at FullPath and take the error path like any other
		/// failure; the dialog overlay is closed only when the save succeeds.
		/// </summary>
		private async Task SelectFromDevice()
		{
			try
			{
				var fileResult = await _downloadFilePickerService.SelectFile();
				var savedFileModel = await _mitFileService.SaveFile(fileResult.FullPath);
				CloseOverlayCommand?.Execute(null);
				AddInventoryModel(savedFileModel);
			}
			catch (Exception ex)
			{
				_errorReportingService.ReportError(ex);
				ShowImportErrorOverlay();
			}
		}

		/// <summary>
		/// No duplicate check is made; the extra property notification re-announces the whole
		/// collection on top of the collection's own change event.
		/// </summary>
		private void AddInventoryModel(FileViewModel model)
		{
			InventoryCollection.Add(model);
			ShowAndCloseToast(3);
			RaisePropertyChanged(nameof(InventoryCollection));
		}

		private void ReuseRecent()
		{
			// The recent-lists page is pushed with no data, and the dialog overlay is closed after
			// the push.
			base.PushPageModel<RecentCountListsPageModel>(data: null);
			CloseOverlayCommand?.Execute(null);
		}

		private void ItemClick(FileViewModel item)
		{
			PushPageModel<CountingListPageModel>(item);
		}

		/// <summary>
		/// Working files are reloaded before the lookup so the match by Name runs against fresh
		/// items; only IsNew is copied from the incoming model, and the toast appears only when a
		/// match is found (the first one if names repeat).
		/// </summary>
		public override void Init(object initData)
		{
			base.Init(initData);
			LoadWorkingFiles();

			switch (initData)
			{
				case FileViewModel fileViewModel:
					{
						var viewModel = InventoryCollection.FirstOrDefault(x => x.Name == fileViewModel.Name);

						if (viewModel != null)
						{
							viewModel.IsNew = fileViewModel.IsNew;
							ShowAndCloseToast(3);
						}

						break;
					}
			}
		}

		/// <summary>
		/// Both overlay bodies are looked up by the resource keys "DialogOverlay" and "ImportError"
		/// on CurrentPage, each wrapped in its own template.
		/// </summary>
		protected override void SetupOverlays()
		{
			base.SetupOverlays();
			DialogOverlay = new Overlay() { Template = new Xamarin.Forms.ControlTemplate(typeof(DefaultOverlayTemplate)), Content = ResourceFinder.GetLocalResource<Xamarin.Forms.View>(CurrentPage, "DialogOverlay") };
			ImportErrorOverlay = new Overlay() { Template = new Xamarin.Forms.ControlTemplate(typeof(IconOverlayTemplate)), Content = ResourceFinder.GetLocalResource<Xamarin.Forms.View>(CurrentPage, "ImportError") };
		}

		private void LoadWorkingFiles()
		{
			InventoryCollection.Clear();

			_mitFileService.All()
				.Where(file => !file.IsCompleted)
				.Select(fileModel => fileModel.ToFileViewModel())
				.ForEach(item => InventoryCollection.Add(item));

			RaisePropertyChanged(nameof(InventoryCollection));
		}

		private void ShowDialogOverlay()
		{
			// Gives the import dialog a translated title before showing it.
			OverlayTitle = GetTranslationForKey("mit.inventory.emptystate.button");
			ShowOverlay(DialogOverlay);
		}

		private void ShowImportErrorOverlay()
		{
			// Sets the inherited overlay header properties to a red header with an animated
			// stop-sign icon and no title before showing the error overlay.
			OverlayTitle = string.Empty;
			OverlayHeaderBackgroundColor = ResourceFinder.Get<Xamarin.Forms.Color>("tomato_red");
			OverlayIconBackgroundColor = ResourceFinder.Get<Xamarin.Forms.Color>("tomato_red");
			HasLightOverlayHeader = true;
			OverlayAnimatedIcon = "stopsign.json";
			HasAnimatedIcon = true;
			ShowOverlay(ImportErrorOverlay);
		}

		public override void ReverseInit(object returnedData)
		{
			base.ReverseInit(returnedData);

			// A FileViewModel is appended with a toast, a CountingListModel refreshes that file's
			// counted total, and true reloads the working list; false and any other type are
			// ignored.
			switch (returnedData)
			{
				case FileViewModel fileViewModel:
					AddInventoryModel(fileViewModel);
					break;
				case CountingListModel listCollection:
					UpdateInventoryCollection(listCollection);
					break;
				case bool isUploaded:
					{
						if (isUploaded)
							LoadWorkingFiles();

						break;
					}
			}
		}

		private void UpdateInventoryCollection(CountingListModel countingListModel)
		{
			var viewModel = InventoryCollection.FirstOrDefault(x => x.Name == countingListModel.Name);

			// Counts products across all locations that are either marked not found or have at
			// least one completed quantity, e.g. locations with 3 and 2 items where one is not
			// found and two have a completed quantity give 3. With no name match the count is left
			// alone, but the notification is still raised.
			if (viewModel != null)
				viewModel.CountedCount = countingListModel.Locations
					.SelectMany(location => location.Items)
					.Count(product => product.NotFound || product.Quantities.Any(quantity => quantity.IsCompleted));

			RaisePropertyChanged(nameof(InventoryCollection));
		}
	}
}
