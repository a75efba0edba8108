/*
 * Drives a delivery detail screen. It loads one delivery from the delivery service and copies its
 * display groups into the filter view model. From these it rebuilds a grouped, filtered and sorted
 * list of delivery lines for the view to bind to. From that list the user can open a line's detail
 * page, open a filter page whose returned filter regroups the list, change a line's delivered
 * quantity through an overlay stepper that saves back to the service, and start or cancel a claim
 * for a line that needs one. Shared state: Delivery holds the last loaded data, _isOpening blocks
 * overlapping navigation, and _deliveryToAssign carries the chosen line from StartClaim to the
 * claim commands. The data is reloaded after a saved quantity, a cancelled claim, a "ClaimSaved"
 * message, or a true value returned from a child page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FormsToolkit;
using FreshMvvm;
using Talteto.Models.Restaurant.Claims;
using Talteto.Models.Restaurant.Deliveries;
using Talteto.Models.Shared.Masterdata;
using Talteto.Shared.Controls;
using Talteto.Shared.Controls.Overlays;
using Talteto.Shared.Helpers;
using Talteto.Shared.Mappings;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Services.Restaurant.Interfaces;
using ElroVo.ViewModels;
using ElroVo.ViewModels.Filters;
using MvvmHelpers;
using Xamarin.Forms;

namespace ElroVo.PageModels.Restaurant
{
    public partial class DeliveryDetailPageModel : BasePageModel
    {
        private readonly ILookupService _lookupService;
        private readonly IDeliveryService _deliveryService;
        private readonly IClaimService _claimService;
        private readonly IClaimMasterDataService _claimMasterDataService;
        /// <summary>
        /// Claim characters from master data, filled at the end of Init. StartClaimWizard searches
        /// this list for the "prodclaim" key. Until it is filled the list is empty, so the wizard
        /// shows the cannot-start alert.
        /// </summary>
        private List<ClaimCharacter> _customClaimCharacters = new List<ClaimCharacter>();
        /// <summary>
        /// Set to true after a quantity save succeeds and never cleared here. Back hands it to the
        /// previous page through PopPageModel.
        /// </summary>
        private bool _quantityChanged;
        private DeliveryDetail delivery;
        private string title;
        private DeliveryLineFilterViewModel filter = new DeliveryLineFilterViewModel();
        private ObservableRangeCollection<Grouping<string, DeliveryLine>> displayGroups = new ObservableRangeCollection<Grouping<string, DeliveryLine>>();
        private Overlay changeQuantityOverlay;
        private Overlay claimOverlay;
        private System.Windows.Input.ICommand startClaimCommand;
        private System.Windows.Input.ICommand startClaimWizardCommand;
        private System.Windows.Input.ICommand cancelClaimCommand;
        private System.Windows.Input.ICommand changeQuantityCommand;
        private System.Windows.Input.ICommand loadDataCommand;
        private System.Windows.Input.ICommand deliveryLineSelectedCommand;
        private System.Windows.Input.ICommand addQuantityCommand;
        private System.Windows.Input.ICommand removeQuantityCommand;
        private System.Windows.Input.ICommand saveNewQuantityCommand;
        private System.Windows.Input.ICommand openFilterCommand;
        /// <summary>
        /// The line being edited in the quantity overlay. SaveNewQuantity reads its id, versions
        /// and current delivered cases.
        /// </summary>
        private DeliveryLine deliveryToChange;
		/// <summary>
		/// Working value of the quantity stepper, kept within 0..10000 by ChangeQuantity. It is
		/// only sent to the service in SaveNewQuantity.
		/// </summary>
		private int newQuantity;
        /// <summary>
        /// Guard shared by StartClaimWizard, DeliveryLineSelected and OpenFilter. While one of them
        /// is awaiting navigation, calls to the others return at once.
        /// </summary>
        private bool _isOpening;
        /// <summary>
        /// Line picked by StartClaim and read by StartClaimWizard and CancelClaim. It stays set
        /// after those commands finish.
        /// </summary>
        private Talteto.Models.Restaurant.Deliveries.DeliveryLine _deliveryToAssign;

        /// <summary>
        /// SearchText reads through Filter.SearchString, so replacing the filter also raises
        /// SearchText. Replacing it does not regroup lines; ReverseInit calls RefreshData
        /// afterwards for that.
        /// </summary>
        public DeliveryLineFilterViewModel Filter
        {
            get => filter;
            set
            {
                if (Equals(filter, value))
                    return;

                filter = value;
                this.RaisePropertyChanged(nameof(SearchText));
                this.RaisePropertyChanged(nameof(Filter));
            }
        }

        public DeliveryDetail Delivery
        {
            get => delivery;
            set
            {
                if (Equals(delivery, value))
                    return;

                delivery = value;

                RaisePropertyChanged(nameof(Delivery));
            }
        }

        public string Title
        {
            get => title;
            set
            {
                if (string.Equals(title, value, StringComparison.Ordinal))
                    return;

                title = value;

                RaisePropertyChanged(nameof(Title));
            }
        }

        /// <summary>
        /// ReloadAndApplyFilters changes this collection in place with Clear and Add instead of
        /// replacing it. For that reason it raises HasData itself.
        /// </summary>
        public ObservableRangeCollection<Grouping<string, DeliveryLine>> DisplayGroups
        {
            get => displayGroups;
            set
            {
                if (Equals(displayGroups, value))
                    return;

                displayGroups = value;

                RaisePropertyChanged(nameof(HasData));
                RaisePropertyChanged(nameof(DisplayGroups));
            }
        }

        protected Overlay ChangeQuantityOverlay
        {
            get => changeQuantityOverlay;
            set
            {
                if (Equals(changeQuantityOverlay, value))
                    return;

                changeQuantityOverlay = value;
                RaisePropertyChanged(nameof(ChangeQuantityOverlay));
            }
        }

        protected Overlay ClaimOverlay
        {
            get => claimOverlay;
            set
            {
                if (Equals(claimOverlay, value))
                    return;

                claimOverlay = value;
                RaisePropertyChanged(nameof(ClaimOverlay));
            }
        }

        /// <summary>
        /// True when at least one display group survived filtering. Groups with no matching line
        /// are never added, so an all-filtered delivery reports false.
        /// </summary>
        public bool HasData => DisplayGroups.Any();

        public System.Windows.Input.ICommand StartClaimCommand
        {
            get => startClaimCommand;
            set
            {
                if (Equals(startClaimCommand, value))
                    return;

                startClaimCommand = value;
                RaisePropertyChanged(nameof(StartClaimCommand));
            }
        }

        public System.Windows.Input.ICommand StartClaimWizardCommand
        {
            get => startClaimWizardCommand;
            set
            {
                if (Equals(startClaimWizardCommand, value))
                    return;

                startClaimWizardCommand = value;
                RaisePropertyChanged(nameof(StartClaimWizardCommand));
            }
        }

        public System.Windows.Input.ICommand CancelClaimCommand
        {
            get => cancelClaimCommand;
            set
            {
                if (Equals(cancelClaimCommand, value))
                    return;

                cancelClaimCommand = value;
                RaisePropertyChanged(nameof(CancelClaimCommand));
            }
        }

        public System.Windows.Input.ICommand ChangeQuantityCommand
        {
            get => changeQuantityCommand;

            set
            {
                if (Equals(changeQuantityCommand, value))
                    return;

                changeQuantityCommand = value;
                RaisePropertyChanged(nameof(ChangeQuantityCommand));
            }
        }

        public System.Windows.Input.ICommand LoadDataCommand
        {
            get => loadDataCommand;

            set
            {
                if (Equals(loadDataCommand, value))
                    return;

                loadDataCommand = value;
                RaisePropertyChanged(nameof(LoadDataCommand));
            }
        }

        public System.Windows.Input.ICommand DeliveryLineSelectedCommand
        {
            get => deliveryLineSelectedCommand;

            set
            {
                if (Equals(deliveryLineSelectedCommand, value))
                    return;

                deliveryLineSelectedCommand = value;
                RaisePropertyChanged(nameof(DeliveryLineSelectedCommand));
            }
        }

        public System.Windows.Input.ICommand AddQuantityCommand
        {
            get => addQuantityCommand;

            set
            {
                if (Equals(addQuantityCommand, value))
                    return;

                addQuantityCommand = value;
                RaisePropertyChanged(nameof(AddQuantityCommand));
            }
        }

        public System.Windows.Input.ICommand RemoveQuantityCommand
        {
            get => removeQuantityCommand;

            set
            {
                if (Equals(removeQuantityCommand, value))
                    return;

                removeQuantityCommand = value;
                RaisePropertyChanged(nameof(RemoveQuantityCommand));
            }
        }

        public System.Windows.Input.ICommand SaveNewQuantityCommand
        {
            get => saveNewQuantityCommand;

            set
            {
                if (Equals(saveNewQuantityCommand, value))
                    return;

                saveNewQuantityCommand = value;
                RaisePropertyChanged(nameof(SaveNewQuantityCommand));
            }
        }

        public System.Windows.Input.ICommand OpenFilterCommand
        {
            get => openFilterCommand;

            set
            {
                if (Equals(openFilterCommand, value))
                    return;

                openFilterCommand = value;
                RaisePropertyChanged(nameof(OpenFilterCommand));
            }
        }

        public DeliveryLine DeliveryToChange
        {
            get => deliveryToChange;

            set
            {
                if (Equals(deliveryToChange, value))
                    return;

                deliveryToChange = value;
                RaisePropertyChanged(nameof(DeliveryToChange));
            }
        }

        /// <summary>
        /// The bounds 10000 and 0 match the clamps in ChangeQuantity, so the plus and minus buttons
        /// disable exactly where a further step would be refused.
        /// </summary>
        public bool Increasable => NewQuantity < 10000;

        public bool Decreasable => NewQuantity > 0;

        /// <summary>
        /// Increasable and Decreasable are computed from this value, so the setter raises them
        /// along with NewQuantity.
        /// </summary>
        public int NewQuantity
        {
            get => newQuantity;
            set
            {
                if (newQuantity == value)
                {
                    return;
                }

                newQuantity = value;

                RaisePropertyChanged(nameof(Increasable));
                RaisePropertyChanged(nameof(Decreasable));
                RaisePropertyChanged(nameof(NewQuantity));
            }
        }

        /// <summary>
        /// Proxy for Filter.SearchString. Any non-null new value triggers a full regroup through
        /// ReloadAndApplyFilters; for example, typing "ab" then "abc" rebuilds the list twice. A
        /// null value stores an empty string without regrouping or raising SearchText.
        /// </summary>
        public string SearchText
        {
            get
            {
                return Filter.SearchString;
            }
            set
            {
                // Unchanged text returns before any regroup, so repeated identical assignments
                // cost nothing.
                if (Filter.SearchString == value) return;
                Filter.SearchString = value ?? string.Empty;

                if (value != null)
                {
                    Filter.SearchString = value;
                    ReloadAndApplyFilters();

                    base.RaisePropertyChanged(nameof(SearchText));
                }
            }
        }

        public DeliveryDetailPageModel(IDeliveryService deliveryService, IClaimMasterDataService claimMasterDataService, IClaimService claimService, ILookupService lookupService)
        {
            _lookupService = lookupService;
            _deliveryService = deliveryService;
            _claimService = claimService;
            _claimMasterDataService = claimMasterDataService;
            // The load command expects a DeliveryOrderGroup and uses its DeliveryId and
            // CustomerOrderGroupKey, the same pair Init uses.
            LoadDataCommand = new Command<DeliveryOrderGroup>(async x => { await LoadRemoteData(x.DeliveryId, x.CustomerOrderGroupKey); });
            DeliveryLineSelectedCommand = new Command<DeliveryLine>(async x => { await DeliveryLineSelected(x); });
            StartClaimCommand = new Command<DeliveryLine>(StartClaim);
            StartClaimWizardCommand = new Command(async x => { await StartClaimWizard(); });
            CancelClaimCommand = new Command(async x => { await CancelClaim(); });
            ChangeQuantityCommand = new Command<DeliveryLine>(ShowQuantityDialog);
            AddQuantityCommand = new Command(() =>
            {
                ChangeQuantity(true);
            });
            RemoveQuantityCommand = new Command(() =>
            {
                ChangeQuantity(false);
            });
            SaveNewQuantityCommand = new Command(async x =>
            {
                await SaveNewQuantity();
            });
            OpenFilterCommand = new Command(async () => { await OpenFilter(); });
            // Any "ClaimSaved" message reloads the current delivery from its DeliveryGroup ids.
            // Delivery must already be loaded when the message arrives.
            MessagingService.Current.Subscribe("ClaimSaved", async service => { await LoadRemoteData(Delivery.DeliveryGroup.DeliveryId, Delivery.DeliveryGroup.CustomerOrderGroupKey); });
        }

        /// <summary>
        /// Accepts a DeliveryOrderGroup, which sets the title and loads, or a
        /// ProductLogisticsViewModel, which loads using its OrderId as the delivery id. Any other
        /// initData returns before temperature zones and claim characters are loaded. The steps run
        /// in order: delivery, then zones, then claim characters.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);
            if (!(initData is DeliveryOrderGroup || initData is ProductLogisticsViewModel))
                return;

            var order = initData as DeliveryOrderGroup;
            if (order != null)
            {
                // The title comes from the "custOrdGrp" lookup table, keyed by the order group
                // key.
                Title = await _lookupService.GetValueForKey("custOrdGrp", string.Empty, order.CustomerOrderGroupKey);
                await LoadRemoteData(order.DeliveryId, order.CustomerOrderGroupKey);
            }

            var logistics = initData as ProductLogisticsViewModel;
            if (logistics != null)
            {
                await LoadRemoteData(logistics.OrderId, logistics.CustOrdGrpKey);
            }

            var lookupData = await _lookupService.GetLookupData(false);

            // The lookup entry is matched by key ignoring case. The Value check skips zone setup
            // when the entry carries no values.
            var temperatureZoneModel = lookupData.FirstOrDefault(x => x.Key.Equals("temperatureGroup", StringComparison.CurrentCultureIgnoreCase));
            if (temperatureZoneModel.Value != null)
            {
                // Each lookup value becomes a TemperatureZoneViewModel. FilterPredicate later
                // compares its Key and IsActive against each line's DistTempGrpKey.
                Filter.TempZones = new System.Collections.ObjectModel.ObservableCollection<TemperatureZoneViewModel>(temperatureZoneModel.Value.Select(t => new TemperatureZoneViewModel(t)));
            }

            await LoadCustomClaimCharaters();
        }

        /// <summary>
        /// Passes _quantityChanged back so the caller can tell whether any delivery line quantity
        /// was saved while this page was open.
        /// </summary>
        protected override async Task Back(object data)
        {
            await PopPageModel(_quantityChanged);
        }

        /// <summary>
        /// IsBusy is reset in finally. A failing fetch still propagates its exception, and
        /// _customClaimCharacters keeps its earlier value.
        /// </summary>
        public async Task LoadCustomClaimCharaters()
        {
            try
            {
                IsBusy = true;
                _customClaimCharacters = await _claimMasterDataService.GetClaimCharacters();
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// A bool true from a child page clears the search and reloads from the server, but only
        /// once Delivery exists. A filter view model from the filter page replaces Filter and
        /// regroups the already loaded Delivery without a network call.
        /// </summary>
        public override async void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);

            if (returnedData is bool)
            {
                var reload = (bool)returnedData;
                if (reload && Delivery != null)
                {
                    // Clearing the search first keeps old text from narrowing the reloaded list.
                    // The setter also regroups the current data once before the fetch.
                    SearchText = "";
                    await LoadRemoteData(Delivery.DeliveryGroup.DeliveryId, Delivery.DeliveryGroup.CustomerOrderGroupKey);
                }
            }
            else if (returnedData != null && returnedData is DeliveryLineFilterViewModel)
            {
                Filter = returnedData as DeliveryLineFilterViewModel;
                RefreshData(Delivery);
            }
        }

        /// <summary>
        /// Only lines whose NeedsClaim is true get the claim overlay; null counts as false. The
        /// chosen line is stored for the overlay's wizard and cancel buttons.
        /// </summary>
        private void StartClaim(DeliveryLine line)
        {
            if (line.NeedsClaim.GetValueOrDefault())
            {
                _deliveryToAssign = line;
                ShowClaimOverlay();
            }
        }

        /// <summary>
        /// Needs a connection, a line picked by StartClaim, and a loaded "prodclaim" character.
        /// Missing either of the last two shows the cannot-start alert. The finally block closes
        /// the claim overlay on every path.
        /// </summary>
        public async Task StartClaimWizard()
        {
            try
            {
                if (_isOpening)
                {
                    return;
                }

                _isOpening = true;

                if (IsConnected)
                {
                    if (_deliveryToAssign != null)
                    {
                        // The key is compared after lowercasing it, so "ProdClaim" and "PRODCLAIM"
                        // both match.
                        var charToAssign = _customClaimCharacters?.FirstOrDefault(y => y.CharacterKey.ToLowerInvariant() == "prodclaim");
                        if (charToAssign != null)
                        {
                            // The claim is prefilled from the delivery group and the chosen line.
                            // Quantity is the absolute gap between invoiced and delivered cases;
                            // for example, invoiced 12 and delivered 9 gives 3, and delivered 14
                            // gives 2.
                            var newClaim = new Claim
                            {
                                AssignToDelivery = charToAssign.AssignToDelivery,
                                DeliveryKey = Delivery.DeliveryGroup.DeliveryKey,
                                DeliveryDate = Delivery.DeliveryGroup.DeliveryDate.Value,
                                Product = _deliveryToAssign.Product.ToProduct(),
                                ClaimCharacter = charToAssign,
                                CharacterKey = charToAssign.CharacterKey,
                                OriginatedFromDelivery = true,
                                Delivery = new DeliveryItem
                                {
                                    DeliveryDate = Delivery.DeliveryGroup.DeliveryDate.Value,
                                    DeliveryKey = Delivery.DeliveryGroup.DeliveryKey,
                                    DeliveryLineId = _deliveryToAssign.DeliveryLineId
                                },
                                Quantity = Math.Abs(Convert.ToInt32(_deliveryToAssign.InvoicedCases.GetValueOrDefault()) - Convert.ToInt32(_deliveryToAssign.DeliveredCases.GetValueOrDefault())),
                                UomKey = _deliveryToAssign.Product.SuUOMKey
                            };

                            // The claim type page model is resolved with the prefilled claim,
                            // wrapped in a named navigation page, and pushed as a modal.
                            var page = FreshPageModelResolver.ResolvePageModel<PickClaimTypePageModel>(newClaim);
                            var taltetoNavigationPage = new TaltetoNavigationPage(page, nameof(PickClaimTypePageModel));
                            await CoreMethods.PushNewNavigationServiceModal(taltetoNavigationPage, page.GetModel(), true);
                        }
                        else
                        {
                            await _dialogService.ShowAlertAsync(GetTranslationForKey("deliverydetail.alert.cannotstartclaim.label"), GetTranslationForKey("generic.warning.warningtitle.label"), GetTranslationForKey("generic.alert.ok.button"));
                        }
                    }
                    else
                    {
                        await _dialogService.ShowAlertAsync(GetTranslationForKey("deliverydetail.alert.cannotstartclaim.label"), GetTranslationForKey("generic.warning.warningtitle.label"), GetTranslationForKey("generic.alert.ok.button"));
                    }
                }
                else
                {
                    await ShowOfflineMessage();
                }

                // Cleared once the alert or modal push has been awaited, which lets the other
                // navigation commands run again.
                _isOpening = false;
            }
            finally
            {
                IsOverlayVisible = false;
            }
        }

        /// <summary>
        /// Shows a busy overlay, then cancels the claim for _deliveryToAssign by its delivery line
        /// id. On success it reloads the delivery; a false result or any exception ends in the
        /// cannot-cancel alert, and exceptions are also reported.
        /// </summary>
        private async Task CancelClaim()
        {
            try
            {
                ShowIsBusyOverlay(GetTranslationForKey("deliverydetail.popup.cancellingclaim.label"));
                if (IsConnected)
                {
                    if (_deliveryToAssign != null)
                    {
                        bool result = await _claimService.CancelClaim(_deliveryToAssign.DeliveryLineId);
                        if (result)
                        {
                            // The overlay is closed before the reload so the list refresh is not
                            // hidden behind it. The finally block closes it again in every case.
                            IsOverlayVisible = false;
                            await LoadRemoteData(Delivery.DeliveryGroup.DeliveryId, Delivery.DeliveryGroup.CustomerOrderGroupKey);
                        }
                        else
                        {
                            await _dialogService.ShowAlertAsync(GetTranslationForKey("deliverydetail.alert.cannotcancelclaim.label"), GetTranslationForKey("generic.warning.warningtitle.label"), GetTranslationForKey("generic.alert.ok.button"));
                        }
                    }
                    else
                    {
                        await _dialogService.ShowAlertAsync(GetTranslationForKey("deliverydetail.alert.cannotcancelclaim.label"), GetTranslationForKey("generic.warning.warningtitle.label"), GetTranslationForKey("generic.alert.ok.button"));
                    }
                }
                else
                {
                    await ShowOfflineMessage();
                }
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
                await _dialogService.ShowAlertAsync(GetTranslationForKey("deliverydetail.alert.cannotcancelclaim.label"), GetTranslationForKey("generic.warning.warningtitle.label"), GetTranslationForKey("generic.alert.ok.button"));
            }
            finally
            {
                IsOverlayVisible = false;
            }
        }

        /// <summary>
        /// Pushes the detail page for the tapped line. The _isOpening guard drops extra taps until
        /// that push has been awaited.
        /// </summary>
        private async Task DeliveryLineSelected(DeliveryLine line)
        {
            if (_isOpening)
                return;

            _isOpening = true;
            await this.PushPageModel<DeliveryLineDetailPageModel>(line);
            _isOpening = false;
        }

        /// <summary>
        /// Hands the current Filter instance to the filter page. The edited filter comes back
        /// through ReverseInit, which applies it.
        /// </summary>
        private async Task OpenFilter()
        {
            if (_isOpening)
                return;

            _isOpening = true;
            await this.PushPageModel<DeliveryDetailFilterPageModel>(Filter, true);
            _isOpening = false;
        }

        /// <summary>
        /// IsLoading is shown unless overrideLoader is true. Any failure is reported and swallowed,
        /// so Delivery and the displayed groups keep their previous contents.
        /// </summary>
        private async Task LoadRemoteData(string deliveryId, string orderGroupKey, bool overrideLoader = false)
        {
            try
            {
                IsLoading = !overrideLoader;
                var loadedDelivery = await _deliveryService.GetSingleDelivery(deliveryId, orderGroupKey);

                RefreshData(loadedDelivery);
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
                return;
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Refills the filter's full DeliveryLines list and its DisplayGroups ids from every group
        /// of the new delivery, then regroups. FilteredDisplayGroups, the user's group selection,
        /// is left as it was.
        /// </summary>
        private void RefreshData(DeliveryDetail delivery)
        {
            Delivery = delivery;
            Filter.DeliveryLines.Clear();
            Filter.DisplayGroups.Clear();
            foreach (var dg in Delivery.DisplayGroups)
            {
                Filter.DisplayGroups.Add(dg.DisplayGroupId);
                Filter.DeliveryLines.AddRange(dg.DeliveryLines);
            }

            ReloadAndApplyFilters();
        }

        /// <summary>
        /// A line passes when its description or product code holds the search text (ignoring
        /// case), its temperature zone is active (or none is), and it meets the zero-quantity
        /// choice (or none is made).
        /// </summary>
        private bool FilterPredicate(DeliveryLine x)
        {
            // A null search becomes empty, and Contains("") is true, so an empty search passes
            // every line on the text test. A line whose Product is null is compared as empty text.
            // If both zero flags are set, lines with delivered cases of 0 or above 0 pass; null
            // delivered cases count as 0.
            var search = Filter.SearchString?.ToLowerInvariant() ?? string.Empty;
            return ((x.Product?.LongDescr ?? string.Empty).ToLowerInvariant().Contains(search) ||
                    (!string.IsNullOrEmpty(x.Product?.DisplaySuKey) && x.Product.DisplaySuKey.ToLowerInvariant().Contains(search)) ||
                    (x.Product?.SuKey ?? string.Empty).ToLowerInvariant().Contains(search)) &&
                   (Filter.TempZones.All(z => !z.IsActive) || Filter.TempZones.Any(z => z.IsActive && x.Product?.DistTempGrpKey == z.Key)) &&
                   ((!Filter.IsEqualToZero && !Filter.IsNotEqualToZero) ||
                    (x.DeliveredCases.GetValueOrDefault() == 0 && Filter.IsEqualToZero) ||
                    (x.DeliveredCases.GetValueOrDefault() > 0 && Filter.IsNotEqualToZero));
        }

        /// <summary>
        /// Groups are walked in DisplayGroupKey order. An empty FilteredDisplayGroups means every
        /// group is shown; otherwise only groups whose id is selected. Each group's lines pass
        /// through FilterPredicate and the chosen sort, and the group is added under its
        /// DisplayGroupId only if lines remain.
        /// </summary>
        private void ReloadAndApplyFilters(string filter = "")
        {
            DisplayGroups.Clear();
            foreach (var displayGroup in Delivery.DisplayGroups.OrderBy(x => x.DisplayGroupKey))
            {
                var shouldCreateDisplayGroup = Filter.FilteredDisplayGroups.Count == 0 || Filter.FilteredDisplayGroups.Contains(displayGroup.DisplayGroupId);

                if (!shouldCreateDisplayGroup)
                    continue;

                var filteredDeliveryLines = displayGroup.DeliveryLines.Where(x => FilterPredicate(x));

                // A SortField not listed here leaves lines in the order the delivery returned
                // them. OrderBy is stable, so lines with equal keys also keep that order, and null
                // quantities sort first when ascending.
                switch (Filter.SortField)
                {
                    case Talteto.Models.Enums.DeliverySortOption.ProductCode:
                        filteredDeliveryLines =
                            Filter.SortDirection == Talteto.Models.Enums.SortDirection.Ascending
                            ? filteredDeliveryLines.OrderBy(x => x.Product.SortKey)
                            : filteredDeliveryLines.OrderByDescending(x => x.Product.SortKey);
                        break;
                    case Talteto.Models.Enums.DeliverySortOption.ProductShortDescription:
                        filteredDeliveryLines =
                            Filter.SortDirection == Talteto.Models.Enums.SortDirection.Ascending
                            ? filteredDeliveryLines.OrderBy(x => x.Product.SuKey)
                            : filteredDeliveryLines.OrderByDescending(x => x.Product.SuKey);
                        break;
                    case Talteto.Models.Enums.DeliverySortOption.InvoicedQuantity:
                        filteredDeliveryLines =
                            Filter.SortDirection == Talteto.Models.Enums.SortDirection.Ascending
                            ? filteredDeliveryLines.OrderBy(x => x.InvoicedCases)
                            : filteredDeliveryLines.OrderByDescending(x => x.InvoicedCases);
                        break;
                    case Talteto.Models.Enums.DeliverySortOption.ProductStorageGroup:
                        filteredDeliveryLines =
                            Filter.SortDirection == Talteto.Models.Enums.SortDirection.Ascending
                            ? filteredDeliveryLines.OrderBy(x => x.Product.LongDescr)
                            : filteredDeliveryLines.OrderByDescending(x => x.Product.LongDescr);
                        break;
                    case Talteto.Models.Enums.DeliverySortOption.DeliveredQuantity:
                        filteredDeliveryLines =
                            Filter.SortDirection == Talteto.Models.Enums.SortDirection.Ascending
                            ? filteredDeliveryLines.OrderBy(x => x.DeliveredCases)
                            : filteredDeliveryLines.OrderByDescending(x => x.DeliveredCases);
                        break;
                    case Talteto.Models.Enums.DeliverySortOption.TemperatureZone:
                        filteredDeliveryLines =
                            Filter.SortDirection == Talteto.Models.Enums.SortDirection.Ascending
                            ? filteredDeliveryLines.OrderBy(x => x.Product.DistTempGrpKey)
                            : filteredDeliveryLines.OrderByDescending(x => x.Product.DistTempGrpKey);
                        break;
                }
                // Leaving out empty groups keeps headers without lines off the screen and lets
                // HasData become false.
                if (filteredDeliveryLines.Any())
                    DisplayGroups.Add(new Grouping<string, DeliveryLine>(displayGroup.DisplayGroupId, filteredDeliveryLines.ToList()));
            }
            // Filter is raised so bindings on it refresh. HasData is raised because DisplayGroups
            // changed in place rather than being replaced.
            this.RaisePropertyChanged(nameof(Filter));
            this.RaisePropertyChanged(nameof(HasData));
        }

        /// <summary>
        /// Locked lines, by either lock flag, open no dialog. Otherwise the stepper starts at the
        /// line's current delivered cases, with null treated as 0.
        /// </summary>
        private void ShowQuantityDialog(DeliveryLine obj)
        {
            if (obj.IsLockedForSVC)
            {
                return;
            }

            if (obj.IsLocked)
            {
                return;
            }
            
            DeliveryToChange = obj;
            NewQuantity = Convert.ToInt32(obj.DeliveredCases.GetValueOrDefault());
            ShowChangeQuantityOverlay();
            RaisePropertyChanged(nameof(Increasable));
            RaisePropertyChanged(nameof(Decreasable));
        }

        /// <summary>
        /// Steps by one and refuses to go past the bounds. For example, at 10000 an add leaves
        /// 10000, and at 0 a remove leaves 0.
        /// </summary>
        private void ChangeQuantity(bool add)
        {
            if (add)
            {
                NewQuantity = (NewQuantity + 1) <= 10000 ? NewQuantity + 1 : NewQuantity;
            }
            else
            {
                NewQuantity = (NewQuantity - 1) >= 0 ? NewQuantity - 1 : NewQuantity;
            }

            RaisePropertyChanged(nameof(Increasable));
            RaisePropertyChanged(nameof(Decreasable));
        }

        /// <summary>
        /// The service is only called when the stepper differs from the line's delivered cases. An
        /// unchanged value just closes the overlay through finally. A DeliveryLineId that does not
        /// parse as an integer is sent as -1. A null result or a false Item1 shows the
        /// cannot-change alert.
        /// </summary>
        private async Task SaveNewQuantity()
        {
            try
            {
                if (IsConnected)
                {
                    if (NewQuantity != (int)DeliveryToChange.DeliveredCases.GetValueOrDefault())
                    {
                        ShowIsBusyOverlay(GetTranslationForKey("generic.info.saving.label"));

                        var deliveryLineId = int.TryParse(DeliveryToChange.DeliveryLineId, out var id) ? id : -1;
                        var result = await _deliveryService.UpdateDeliveryLine(deliveryLineId, DeliveryToChange.HeaderVersion.Value, DeliveryToChange.Version.Value, NewQuantity);
                        if (result != null && result.Item1)
                        {
                            // On success the page records the change for Back, clears the search,
                            // closes the overlay, and reloads so the list shows the stored
                            // quantity.
                            _quantityChanged = true;
                            SearchText = "";
                            IsOverlayVisible = false;
                            await LoadRemoteData(Delivery.DeliveryGroup.DeliveryId, Delivery.DeliveryGroup.CustomerOrderGroupKey);
                        }
                        else
                        {
                            IsOverlayVisible = false;
                            await _dialogService.ShowAlertAsync(GetTranslationForKey("deliverydetail.alert.cannotchangequantity.label"), GetTranslationForKey("generic.warning.warningtitle.label"), GetTranslationForKey("generic.alert.ok.button"));
                        }
                    }
                }
                else
                {
                    await ShowOfflineMessage();
                }
            }
            finally
            {
                IsOverlayVisible = false;
            }
        }

        /// <summary>
        /// Builds both overlays after the base overlays. Each pairs a template with content looked
        /// up on CurrentPage by resource key, so the page must define "ChangeQuantityOverlay" and
        /// "ClaimOverlay".
        /// </summary>
        protected override void SetupOverlays()
        {
            base.SetupOverlays();

            ChangeQuantityOverlay = new Overlay
            {
                Template = new ControlTemplate(typeof(ProductOverlayTemplate)),
                Content = ResourceFinder.GetLocalResource<View>(CurrentPage, "ChangeQuantityOverlay")
            };

            ClaimOverlay = new Overlay
            {
                Template = new ControlTemplate(typeof(IconOverlayTemplate)),
                Content = ResourceFinder.GetLocalResource<View>(CurrentPage, "ClaimOverlay")
            };
        }

        /// <summary>
        /// Sets the title and a neutral header colour before showing the quantity stepper overlay.
        /// </summary>
        private void ShowChangeQuantityOverlay()
        {
            OverlayTitle = GetTranslationForKey("deliverydetail.popup.howmanyreceived.label");
            OverlayHeaderBackgroundColor = ResourceFinder.Get<Color>("cool_gray_50");
            ShowOverlay(ChangeQuantityOverlay);
        }

        /// <summary>
        /// Sets a blue header and icon background, a light header, and the icon glyph, then shows
        /// the overlay that offers to start or cancel a claim.
        /// </summary>
        private void ShowClaimOverlay()
        {
            OverlayTitle = GetTranslationForKey("deliverydetail.popup.wanttocreateclaim.label");
            OverlayHeaderBackgroundColor = ResourceFinder.Get<Color>("wiseblue");
            OverlayIconBackgroundColor = ResourceFinder.Get<Color>("wiseblue");
            HasLightOverlayHeader = true;
            OverlayIcon = "\uE92A";
            ShowOverlay(ClaimOverlay);
        }
    }
}
