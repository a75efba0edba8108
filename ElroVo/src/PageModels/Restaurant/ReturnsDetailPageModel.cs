/*
 * Drives a page that shows one promo return as a list of return lines, lets the user pick a
 * preferred pickup date, save a comment and submit the return. Init receives a PromoReturn and
 * calls LoadDetails. LoadDetails fetches the detail and the allowed pickup dates through
 * IReturnsService, then Repopulate sorts and searches the lines through ApplyFilter into
 * ReturnProductLines. Filter is shared with the filter page: it is pushed there, comes back
 * through ReverseInit, and the detail is reloaded. Picking a date changes only local state until
 * SavePickupDate sends it, and each load or pick re-evaluates SubmitAvailable, which gates the
 * submit command.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Talteto.Models.Restaurant.Returns;
using Talteto.Shared.Controls.Overlays;
using Talteto.Shared.Helpers;
using Talteto.Shared.Services.Restaurant.Interfaces;
using ElroVo.ViewModels;
using ElroVo.ViewModels.Filters;
using Xamarin.Forms;

namespace ElroVo.PageModels.Restaurant
{
    /// <summary>
    /// HasData, HasPickupDates and HasPickupDate are computed and have no setters, so every setter
    /// or method that changes their source raises their change notification by hand.
    /// </summary>
    public class ReturnsDetailPageModel : BasePageModel
    {
        /// <summary>
        /// Both collections start empty rather than null, so HasData and HasPickupDates can call
        /// Any() before the first load finishes.
        /// </summary>
        private ObservableCollection<ReturnsDateViewModel> _pickupDates = new ObservableCollection<ReturnsDateViewModel>();
        private ObservableCollection<PromoReturnLine> _returnProductLines = new ObservableCollection<PromoReturnLine>();
        /// <summary>
        /// Starts sorted by product Id ascending (the Default/Asc branch in ApplyFilter). This same
        /// instance is pushed to the filter page and is replaced by whatever that page returns;
        /// ApplyFilter needs its SearchString to be non-null.
        /// </summary>
        private ReturnsLineFilterViewModel _filter = new ReturnsLineFilterViewModel()
        {
            SortDirection = Talteto.Models.Enums.SortDirection.Asc,
            SortField = Talteto.Models.Enums.ReturnsSortOption.Default
        };

        private PromoReturnDetail _promoDetails;
        /// <summary>
        /// Tracks only the list refresh in Repopulate; the wider load uses the base IsLoading flag.
        /// </summary>
        private bool _isLoadingDetails;
        private readonly IReturnsService _returnsService;
        private bool _submitAvailable;
        private DateTime? _pickupDate;
        private ICommand _itemSelectedCommand;
        private ICommand _saveDescriptionCommand;
        private ICommand _submitReturnsCommand;
        private ICommand _changePickupDateCommand;
        private ICommand _pickPickupDateCommand;
        private ICommand _savePickupDateCommand;
        private ICommand _openFilterCommand;
        /// <summary>
        /// Both overlays stay null until SetupOverlays builds them from the current page's
        /// resources.
        /// </summary>
        private Overlay _emptyDatesOverlay;
        private Overlay _pickupDatesOverlay;

        /// <summary>
        ///     The promo details which are displayed in the form of return lines.
        /// </summary>
        public PromoReturnDetail PromoDetails
        {
            get => _promoDetails;
            set
            {
                // Reassigning the same instance raises nothing, so code that mutates PromoDetails
                // in place, as SavePickupDate and SaveDescription do, raises PromoDetails itself.
                if (Equals(_promoDetails, value))
                {
                    return;
                }

                _promoDetails = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        ///     Is the PromoDetail data currently loading?
        /// </summary>
        public bool IsLoadingDetails
        {
            get => _isLoadingDetails;
            set
            {
                if (_isLoadingDetails == value)
                {
                    return;
                }

                _isLoadingDetails = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        ///     The dates to with which to show the pickup dates overlay.
        /// </summary>
        public ObservableCollection<ReturnsDateViewModel> PickupDates
        {
            get => _pickupDates;
            set
            {
                if (Equals(_pickupDates, value))
                {
                    return;
                }

                _pickupDates = value;
                // HasPickupDates follows the collection instance, so it is announced here;
                // in-place changes such as Clear() in SavePickupDate must raise it separately.
                RaisePropertyChanged(nameof(HasPickupDates));
                RaisePropertyChanged();
            }
        }

        /// <summary>
        ///     The return lines with which to populate the main list.
        /// </summary>
        public ObservableCollection<PromoReturnLine> ReturnProductLines
        {
            get => _returnProductLines;
            set
            {
                if (Equals(_returnProductLines, value))
                {
                    return;
                }

                _returnProductLines = value;
                // HasData is announced whenever a new list instance is assigned, which is how
                // Repopulate publishes each filter result.
                RaisePropertyChanged(nameof(HasData));
                RaisePropertyChanged();
            }
        }

        /// <summary>
        ///     Returns whether the page has data with which to populate the main list.
        /// </summary>
        public bool HasData => ReturnProductLines.Any();

        /// <summary>
        ///     Returns whether the page has pickup dates with which to pupulate the overlay.
        /// </summary>
        public bool HasPickupDates => PickupDates.Any();

        /// <summary>
        ///     Returns whether the page has a pickup date.
        /// </summary>
        public bool HasPickupDate => PickupDate.HasValue;

        /// <summary>
        ///     Allow/disallow the user to submit their returns.
        /// </summary>
        public bool SubmitAvailable
        {
            get => _submitAvailable;
            set
            {
                if (_submitAvailable == value)
                {
                    return;
                }

                _submitAvailable = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        ///     The preferred pickup date.
        /// </summary>
        public DateTime? PickupDate
        {
            get => _pickupDate;
            set
            {
                // Nullable comparison: null to null counts as equal, so clearing an already empty
                // date raises nothing.
                if (_pickupDate == value)
                {
                    return;
                }

                _pickupDate = value;
                RaisePropertyChanged(nameof(HasPickupDate));
                RaisePropertyChanged();
            }
        }

        /// <summary>
        ///     The command to execute when the user selects an item.
        /// </summary>
        public ICommand ItemSelectedCommand
        {
            get => _itemSelectedCommand;
            set
            {
                if (Equals(_itemSelectedCommand, value))
                {
                    return;
                }

                _itemSelectedCommand = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        ///     The command to execute when the user saves their general description.
        /// </summary>
        public ICommand SaveDescriptionCommand
        {
            get => _saveDescriptionCommand;
            set
            {
                if (Equals(_saveDescriptionCommand, value))
                {
                    return;
                }

                _saveDescriptionCommand = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        ///     The command to execute when the user submits their returns.
        /// </summary>
        public ICommand SubmitReturnsCommand
        {
            get => _submitReturnsCommand;
            set
            {
                if (Equals(_submitReturnsCommand, value))
                {
                    return;
                }

                _submitReturnsCommand = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        ///     The command to open the preferred pickup date overlay.
        /// </summary>
        public ICommand ChangePickupDateCommand
        {
            get => _changePickupDateCommand;
            set
            {
                if (Equals(_changePickupDateCommand, value))
                {
                    return;
                }

                _changePickupDateCommand = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        ///     The command to execute when a user selects a pickup date.
        /// </summary>
        public ICommand PickPickupDateCommand
        {
            get => _pickPickupDateCommand;
            set
            {
                if (Equals(_pickPickupDateCommand, value))
                {
                    return;
                }

                _pickPickupDateCommand = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        ///     The command to execute when a user saves their pickup date.
        /// </summary>
        public ICommand SavePickupDateCommand
        {
            get => _savePickupDateCommand;
            set
            {
                if (Equals(_savePickupDateCommand, value))
                {
                    return;
                }

                _savePickupDateCommand = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        ///     The command to execute when the user taps the filter icon.
        /// </summary>
        public ICommand OpenFilterCommand
        {
            get => _openFilterCommand;
            set
            {
                if (Equals(_openFilterCommand, value))
                {
                    return;
                }

                _openFilterCommand = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        ///     The overlay displayed when there are no pickup dates.
        /// </summary>
        protected Overlay EmptyDatesOverlay
        {
            get => _emptyDatesOverlay;
            set
            {
                if (Equals(_emptyDatesOverlay, value))
                {
                    return;
                }

                _emptyDatesOverlay = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        ///     The overlay displayed when there are pickup dates with which to populate it.
        /// </summary>
        protected Overlay PickupDatesOverlay
        {
            get => _pickupDatesOverlay;
            set
            {
                if (Equals(_pickupDatesOverlay, value))
                {
                    return;
                }

                _pickupDatesOverlay = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        ///     The filter with which to filter the return lines.
        /// </summary>
        public ReturnsLineFilterViewModel Filter
        {
            get => _filter;
            set
            {
                if (Equals(_filter, value))
                {
                    return;
                }

                _filter = value;

                // SearchText reads through Filter, so swapping the filter also updates the bound
                // search box; the list is not refiltered here, and ReverseInit reloads after
                // assigning.
                RaisePropertyChanged(nameof(SearchText));
                RaisePropertyChanged();
            }
        }

        /// <summary>
        ///     The search text for which to filter the return lines.
        /// </summary>
        public string SearchText
        {
            get => Filter.SearchString;
            set
            {
                if (Filter.SearchString == value)
                {
                    return;
                }

                // A null value is stored as an empty string, which matches every line in
                // ApplyFilter. Only a non-null value refilters the list and raises notifications.
                Filter.SearchString = value ?? string.Empty;

                if (false == (value is null))
                {
                    Filter.SearchString = value;
                    // Refilters the already loaded PromoDetails in memory; the service is not
                    // called on each keystroke.
                    Repopulate();
                    RaisePropertyChanged();
                    RaisePropertyChanged(nameof(Filter));
                }
            }
        }

        /// <summary>
        ///     Constructs a new <see cref="ReturnsDetailPageModel" />.
        /// </summary>
        public ReturnsDetailPageModel(IReturnsService returnsService)
        {
            _returnsService = returnsService;


            // Null selections are ignored inside ItemSelected, so no page is pushed for them.
            ItemSelectedCommand = new Command<PromoReturnLine>(async x => { await ItemSelected(x); });

            SaveDescriptionCommand = new Command(async x => { await SaveDescription(); });

            // Picks the overlay by HasPickupDates at tap time. After a successful SavePickupDate
            // has cleared the dates, the empty-dates overlay is shown until a reload.
            ChangePickupDateCommand = new Command(
                x =>
                {
                    if (HasPickupDates)
                    {
                        ShowPickupDatesOverlay();
                    }
                    else
                    {
                        ShowEmptyDatesOverlay();
                    }
                });

            SavePickupDateCommand = new Command(async x => { await SavePickupDate(); });

            // The parameter must be a non-null ReturnsDateViewModel, because PickPickupDate reads
            // its PickupDate directly.
            PickPickupDateCommand = new Command<ReturnsDateViewModel>(PickPickupDate);

            // The second lambda is the CanExecute check. Command does not watch SubmitAvailable,
            // so CheckAvailabilitySubmit calls ChangeCanExecute after each re-evaluation.
            SubmitReturnsCommand = new Command(async x => { await SubmitReturns(); }, x => SubmitAvailable);

            OpenFilterCommand = new Command(async () => { await OpenFilter(); });
        }

        /// <inheritdoc />
        public override async void Init(object initData)
        {
            base.Init(initData);

            // Only a PromoReturn starts a load, and its PromoQuestClocid is converted to the long
            // id the service takes. Because the method is async void, callers cannot await the
            // load; IsLoading shows its progress instead.
            if (initData is PromoReturn promoReturn)
            {
                await LoadDetails(Convert.ToInt64(promoReturn.PromoQuestClocid));
            }
        }

        /// <inheritdoc />
        public override async void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);

            // A filter view model comes back from ReturnsDetailFilterPageModel, pushed by
            // OpenFilter. It replaces Filter, and the detail is fetched again, which refilters
            // through Repopulate. Both branches need PromoDetails to be loaded already, since its
            // id is read here outside LoadDetails' error handling.
            if (returnedData != null && returnedData is ReturnsLineFilterViewModel)
            {
                Filter = returnedData as ReturnsLineFilterViewModel;
                await LoadDetails(Convert.ToInt64(PromoDetails.PromoReturn.PromoQuestClocid));
            }

            // A true result from any page pushed from here also triggers a full reload of the
            // detail and dates.
            if (returnedData is bool flag && flag)
            {
                await LoadDetails(Convert.ToInt64(PromoDetails.PromoReturn.PromoQuestClocid));
            }
        }

        /// <summary>
        ///     Handles the action of opening the filter.
        /// </summary>
        /// <returns>
        ///     An awaitable <see cref="Task" />.
        /// </returns>
        private async Task OpenFilter()
        {
            // The second argument pushes the filter page modally, and the current Filter instance
            // goes with it as init data.
            await PushPageModel<ReturnsDetailFilterPageModel>(Filter, true);
        }

        /// <summary>
        ///     Handles the action of item being selected.
        /// </summary>
        /// <returns>
        ///     An awaitable <see cref="Task" />.
        /// </returns>
        private async Task ItemSelected(PromoReturnLine item)
        {
            if (item is null)
            {
                return;
            }

            // The selected line itself is passed as init data to the line detail page.
            await PushPageModel<ReturnsLineDetailPageModel>(item);
        }

        /// <summary>
        ///     Loads the promo details & associated pickup dates.
        /// </summary>
        /// <param name="id">
        ///     The id of the promo details.
        /// </param>
        /// <returns>
        ///     An awaitable <see cref="Task" />.
        /// </returns>
        private async Task LoadDetails(long id)
        {
            try
            {
                IsLoading = true;

                PromoReturnDetail details = await _returnsService.GetReturnDetails(id);
                PromoDetails = details;
                // The pickup date starts as the date already requested on the server, and the
                // matching entry in the date list is marked selected below.
                PickupDate = details.PromoReturn.ReqPickupDate;
                // Filter carries the full, unfiltered set of lines as a copy taken with ToList().
                Filter.PromoReturn = PromoDetails.PromoReturnLines.ToList();

                // Repopulate runs only when there are lines; with none, ReturnProductLines keeps
                // its previous contents.
                if (PromoDetails.PromoReturnLines.Any())
                {
                    await Repopulate();
                }

                // Pickup dates are requested only when the header has both ends of the return
                // period. Otherwise an alert is shown and PickupDates keeps its previous contents.
                if (PromoDetails.PromoReturn.PromoReturnHeader.StartRetPeriod.HasValue
                    && PromoDetails.PromoReturn.PromoReturnHeader.EndRetPeriod.HasValue)
                {
                    var dates = await _returnsService.GetPickupDates(PromoDetails.PromoReturn.PromoReturnHeader.StartRetPeriod.Value,
                        PromoDetails.PromoReturn.PromoReturnHeader.EndRetPeriod.Value,
                        PromoDetails.PromoReturn.PromoReturnHeader.DistTransGrpKeyList);

                    // Each date becomes a view model, and IsSelected is true only where it equals
                    // PickupDate; with no requested date, no entry is selected. Assigning a new
                    // collection raises PickupDates and HasPickupDates.
                    PickupDates = new ObservableCollection<ReturnsDateViewModel>(dates.Select(x => new ReturnsDateViewModel
                    {
                        PickupDate = x,
                        IsSelected = x.Equals(PickupDate)
                    }));
                }
                else
                {
                    await _dialogService.ShowAlertAsync(
                        GetTranslationForKey("returnsdetail.alert.cannotloadpickupdates.label"),
                        GetTranslationForKey("generic.alert.oohno.label"),
                        GetTranslationForKey("generic.alert.ok.button"));
                }

                // Runs after the lines and dates are in place, because the submit rule reads both
                // HasPickupDate and HasPickupDates.
                CheckAvailabilitySubmit();
                RaisePropertyChanged(nameof(HasData));
                RaisePropertyChanged(nameof(HasPickupDates));
            }
            catch (Exception ex)
            {
                // A failure in any step, including a null part of the response, is reported and a
                // generic error is shown. Values assigned before the failure stay in place.
                _errorReportingService.ReportError(ex);
                await ShowGenericErrorMessage();
            }
            finally
            {
                // Both flags are cleared on every path, success or failure.
                IsLoading = false;
                IsLoadingDetails = false;
            }
        }

        /// <summary>
        ///     Checks if the user is able to make any updates based on the return's metadata.
        /// </summary>
        private void CheckAvailabilitySubmit()
        {
            // Submit is allowed when pickup-date selection is not switched on (a null switch
            // counts as off), when a date is chosen, or when no dates are offered. Example: switch
            // true, no date and three dates offered gives false; picking one of those dates gives
            // true.
            SubmitAvailable = !PromoDetails.PromoReturn.PromoReturnHeader.AllowPickupDateSelectSw.GetValueOrDefault()
                              || HasPickupDate
                              || !HasPickupDates;

            ((Command) SubmitReturnsCommand).ChangeCanExecute();
            // Raised even when the value did not change, so bindings re-read it after every check.
            RaisePropertyChanged(nameof(SubmitAvailable));
        }

        /// <summary>
        ///     Applies the user selected filters to the given returns.
        /// </summary>
        /// <param name="returns">
        ///     The returns to which to apply the selected filters.
        /// </param>
        /// <returns>
        ///     The filtered returns.
        /// </returns>
        private List<PromoReturnLine> ApplyFilter(IEnumerable<PromoReturnLine> returns)
        {
            // The sort runs before the search. OrderBy is stable, so lines with equal keys keep
            // the order the service returned. A SortField outside these three cases leaves the
            // incoming order as it is.
            switch (Filter.SortField)
            {
                case Talteto.Models.Enums.ReturnsSortOption.Default:
                    returns = Filter.SortDirection == Talteto.Models.Enums.SortDirection.Asc
                        ? returns.OrderBy(c => c.PromoReturnProduct.Id)
                        : returns.OrderByDescending(c => c.PromoReturnProduct.Id);
                    break;
                case Talteto.Models.Enums.ReturnsSortOption.ProductName:
                    returns = Filter.SortDirection == Talteto.Models.Enums.SortDirection.Asc
                        ? returns.OrderBy(c => c.PromoReturnProduct.LongDescr)
                        : returns.OrderByDescending(c => c.PromoReturnProduct.LongDescr);
                    break;
                case Talteto.Models.Enums.ReturnsSortOption.Quantity:
                    returns = Filter.SortDirection == Talteto.Models.Enums.SortDirection.Asc
                        ? returns.OrderBy(c => c.QtyExec)
                        : returns.OrderByDescending(c => c.QtyExec);
                    break;
            }

            // Keeps lines whose long or short description contains the search text, ignoring case
            // through invariant lower-casing; the short description is read only when the long one
            // fails. An empty search string keeps every line. Example: the search "Cola" keeps a
            // line described as "Diet cola 33cl".
            return returns.Where(x => x.PromoReturnProduct.LongDescr.ToLowerInvariant()
                                          .Contains(Filter.SearchString.ToLowerInvariant()) ||
                                      x.PromoReturnProduct.ShortDescr.ToLowerInvariant().Contains(Filter.SearchString.ToLowerInvariant())).ToList();
        }

        /// <summary>
        ///     Repopulates the promo detail overview with the applied filter.
        /// </summary>
        /// <returns>
        ///     An awaitable <see cref="Task" />.
        /// </returns>
        private async Task Repopulate()
        {
            // Sorting and searching are synchronous; the only awaited step is the error message.
            IsLoadingDetails = true;
            try
            {
                // Always starts from the full PromoDetails.PromoReturnLines, so successive
                // searches never narrow an already narrowed list.
                var transactions = ApplyFilter(PromoDetails.PromoReturnLines);

                // A new collection goes through the setter, which raises ReturnProductLines and
                // HasData.
                ReturnProductLines = new ObservableCollection<PromoReturnLine>(transactions);

                RaisePropertyChanged(nameof(HasData));
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
                await ShowGenericErrorMessage();
            }
            finally
            {
                IsLoadingDetails = false;
                IsLoading = false;
            }
        }

        /// <summary>
        ///     Picks a pickup date to be used as the requested date.
        /// </summary>
        /// <param name="pickupDate">
        ///     The date to pick.
        /// </param>
        private void PickPickupDate(ReturnsDateViewModel pickupDate)
        {
            // Only local state changes here; nothing is sent to the service until SavePickupDate
            // runs.
            PickupDate = pickupDate.PickupDate;

            // Selection marks are updated on a copy and wrapped in a new collection, so the
            // PickupDates setter fires and the overlay rebinds with the new marks.
            var datesList = new List<ReturnsDateViewModel>(PickupDates);

            foreach (var item in datesList)
            {
                item.IsSelected = item.PickupDate.Equals(PickupDate);
            }

            PickupDates = new ObservableCollection<ReturnsDateViewModel>(datesList);

            // Picking a date can make HasPickupDate true, which can enable submit when selection
            // is switched on.
            CheckAvailabilitySubmit();
        }

        /// <summary>
        ///     Saves the user selected pickup date.
        /// </summary>
        /// <returns>
        ///     An awaitable <see cref="Task" />.
        /// </returns>
        private async Task SavePickupDate()
        {
            try
            {
                // The busy overlay stays up until the finally block clears IsOverlayVisible, on
                // both the success and failure paths.
                ShowIsBusyOverlay(GetTranslationForKey("returnsdetail.popup.savingpickupdates.label"));

                // Without a chosen date nothing is sent, and the same "cannot save" alert as for a
                // failed update is shown.
                if (PickupDate.HasValue)
                {
                    RaisePropertyChanged(nameof(HasPickupDates));

                    // Sends the id, the current Version (0 when null), the existing comment (empty
                    // when null) and the chosen date. A null result is treated as a failed save.
                    var updatedReturn = await _returnsService.UpdateReturn(PromoDetails.PromoReturn.PromoQuestClocid,
                        PromoDetails.PromoReturn.Version.GetValueOrDefault(),
                        PromoDetails.PromoReturn.UserComment ?? string.Empty,
                        PickupDate);

                    if (updatedReturn != null)
                    {
                        // The returned PromoReturn replaces the held one in place, so PromoDetails
                        // is raised explicitly because its setter never runs. The date list is
                        // then emptied, which makes HasPickupDates false.
                        PromoDetails.PromoReturn = updatedReturn;
                        RaisePropertyChanged(nameof(PromoDetails));
                        PickupDates.Clear();
                    }
                    else
                    {
                        await _dialogService.ShowAlertAsync(GetTranslationForKey("returnsdetail.alert.cannotsavepickupdate.label"),
                            GetTranslationForKey("generic.alert.oohno.label"),
                            GetTranslationForKey("generic.alert.ok.button"));
                    }
                }
                else
                {
                    await _dialogService.ShowAlertAsync(GetTranslationForKey("returnsdetail.alert.cannotsavepickupdate.label"),
                        GetTranslationForKey("generic.alert.oohno.label"),
                        GetTranslationForKey("generic.alert.ok.button"));
                }
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
                await ShowGenericErrorMessage();
            }
            finally
            {
                // HasPickupDates is raised again because Clear() does not pass through the
                // PickupDates setter.
                IsOverlayVisible = false;
                RaisePropertyChanged(nameof(HasPickupDates));
            }
        }

        /// <summary>
        ///     Saves the user supplied description to the promo return.
        /// </summary>
        /// <returns>
        ///     An awaitable <see cref="Task" />.
        /// </returns>
        private async Task SaveDescription()
        {
            try
            {
                IsSaving = true;

                // Sends UserComment as currently held on PromoDetails.PromoReturn along with the
                // current PickupDate, so a date picked but not yet saved is sent here too.
                var updatedReturn = await _returnsService.UpdateReturn(PromoDetails.PromoReturn.PromoQuestClocid,
                    PromoDetails.PromoReturn.Version.GetValueOrDefault(),
                    PromoDetails.PromoReturn.UserComment,
                    PickupDate);

                if (updatedReturn != null)
                {
                    // The returned object replaces the held return in place, so PromoDetails is
                    // raised by hand.
                    PromoDetails.PromoReturn = updatedReturn;
                    RaisePropertyChanged(nameof(PromoDetails));
                }
                else
                {
                    await _dialogService.ShowAlertAsync(GetTranslationForKey("returnsdetail.alert.cannotsavedescription.label"),
                        GetTranslationForKey("generic.alert.oohno.label"),
                        GetTranslationForKey("generic.alert.ok.button"));
                }
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
                await ShowGenericErrorMessage();
            }
            finally
            {
                IsSaving = false;
            }
        }

        /// <summary>
        ///     Handles the action of submitting the promo return.
        ///     Upon a successful submit command, the user will be returned to the page with which
        ///     the page was originally pushed (<see cref="FreshMvvm.FreshBasePageModel.PreviousPageModel" />).
        /// </summary>
        /// <returns>
        ///     An awaitable <see cref="Task" />.
        /// </returns>
        private async Task SubmitReturns()
        {
            try
            {
                IsSaving = true;

                // Only the id and Version (0 when null) are sent; neither the comment nor the
                // pickup date is part of this call.
                var result = await _returnsService.SubmitReturn(PromoDetails.PromoReturn.PromoQuestClocid,
                    PromoDetails.PromoReturn.Version.GetValueOrDefault());

                if (result != null)
                {
                    // On success the page pops with true, which the previous page receives through
                    // its ReverseInit.
                    await PopPageModel(true);
                }
                else
                {
                    await _dialogService.ShowAlertAsync(GetTranslationForKey("returnsdetail.alert.cannotsubmitreturn.label"),
                        GetTranslationForKey("generic.alert.oohno.label"),
                        GetTranslationForKey("generic.alert.ok.button"));
                }
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
                await ShowGenericErrorMessage();
            }
            finally
            {
                IsSaving = false;
                // Clears any overlay still showing, whether the submit succeeded or not.
                IsOverlayVisible = false;
            }
        }

        /// <summary>
        ///     Configures & shows the overlay displaying available pickup dates.
        /// </summary>
        private void ShowPickupDatesOverlay()
        {
            // Only the title is set here; the overlay keeps the DefaultOverlayTemplate chosen in
            // SetupOverlays.
            OverlayTitle = GetTranslationForKey("returnsdetail.popup.preferredpickup.label");

            ShowOverlay(PickupDatesOverlay);
        }

        /// <summary>
        ///     Configures & shows the overlay displayed when there are no pickup dates.
        /// </summary>
        private void ShowEmptyDatesOverlay()
        {
            // Styling for the icon template is set through base-class properties before
            // ShowOverlay shows the overlay.
            OverlayHeaderBackgroundColor = ResourceFinder.Get<Color>("wiseblue");
            OverlayIconBackgroundColor = ResourceFinder.Get<Color>("wiseblue");
            HasLightOverlayHeader = true;
            OverlayAnimatedIcon = "exclamationmark.json";
            HasAnimatedIcon = true;
            OverlayTitle = GetTranslationForKey("returnsdetail.popup.preferredpickup.label");

            ShowOverlay(EmptyDatesOverlay);
        }

        /// <inheritdoc />
        protected override void SetupOverlays()
        {
            base.SetupOverlays();

            // Both overlay views are looked up by key in the current page's resources, so that
            // page is expected to define PickupDatesOverlay and EmptyDatesOverlay resources.
            PickupDatesOverlay = new Overlay
            {
                Template = new ControlTemplate(typeof(DefaultOverlayTemplate)),
                Content = ResourceFinder.GetLocalResource<View>(CurrentPage, "PickupDatesOverlay")
            };

            // Uses the icon template, which pairs with the colours and animated icon set in
            // ShowEmptyDatesOverlay.
            EmptyDatesOverlay = new Overlay
            {
                Template = new ControlTemplate(typeof(IconOverlayTemplate)),
                Content = ResourceFinder.GetLocalResource<View>(CurrentPage, "EmptyDatesOverlay")
            };
        }
    }
}
