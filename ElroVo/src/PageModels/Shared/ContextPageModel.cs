/*
 * Drives a page that lists the contexts the user can choose from, filters them by search text and
 * switches the session to the chosen one. LoadItems fetches every context into the sorted list
 * _contexts and copies it into the bound Contexts collection only when there are at most nine;
 * otherwise HasTooManyContexts and ShouldShowSearch report that case. Setting SearchText starts a
 * throttled filter that rebuilds Contexts from _contexts after a 1.5 second pause. Selecting an
 * entry checks store availability and app version, switches the session, preloads master and
 * lookup data, then routes to onboarding or the authenticated area.
 */
using FreshMvvm;
using Talteto.Models.Shared;
using Talteto.Models.Shared.Contexts;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Services.Restaurant.Interfaces;
using ElroVo.Helpers;
using MvvmHelpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Essentials;
using Talteto.Shared.Interfaces;

namespace ElroVo.PageModels.Shared
{
    public class ContextPageModel : BasePageModel
    {
        #region fields
        private readonly ISessionService _sessionService;
        private readonly IClaimMasterDataService _claimMasterDataService;
        private readonly ILookupService _lookupService;
        private readonly IGdprService _gdprService;
        private readonly ITaltetoEnvironment _environment;
        /// <summary>
        /// Full, sorted list of every context last loaded. Contexts holds only the subset on
        /// display, so HasData, ShouldShowSearch and the filter read this field rather than the
        /// bound collection.
        /// </summary>
        ObservableRangeCollection<ContextGroup> _contexts = new ObservableRangeCollection<ContextGroup>();
        string _searchString;
        /// <summary>
        /// Replaced on every filter request; cancelling the previous source aborts its pending
        /// delay, so only the latest search text is applied.
        /// </summary>
        CancellationTokenSource throttleCts = new CancellationTokenSource();
        /// <summary>
        /// Throttle window in milliseconds used by FilterAsync.
        /// </summary>
        readonly int _validationDelay = 1500;
        CancellationToken _cancellationToken;
        #endregion

        #region constant
        /// <summary>
        /// Up to this many contexts are shown right after loading; with ten or more the displayed
        /// list starts empty.
        /// </summary>
        const int MaxContextsToShow = 9;
        #endregion

        #region properties

        //Cancellation token
        public CancellationToken CancellationToken
        {
            get => _cancellationToken;
            set
            {
                if (_cancellationToken == value)
                    return;
                _cancellationToken = value;
                RaisePropertyChanged();
            }
        }

        ObservableRangeCollection<ContextGroup> _contextGroup = new ObservableRangeCollection<ContextGroup>();
        public ObservableRangeCollection<ContextGroup> Contexts
        {
            get => _contextGroup;
            set
            {
                if (Equals(_contextGroup, value))
                    return;
                _contextGroup = value;
                // HasDataButNoSearchResult depends on Contexts, so it is raised again whenever the
                // collection instance is replaced.
                RaisePropertyChanged("HasDataButNoSearchResult");
                RaisePropertyChanged();
            }
        }

        int _totalContextCount;
        public int TotalContextCount
        {
            get => _totalContextCount;
            set
            {
                if (_totalContextCount == value)
                    return;
                _totalContextCount = value;
                RaisePropertyChanged();
            }
        }

        bool _hasContext;
        public bool HasContext
        {
            get => _hasContext;
            set
            {
                if (_hasContext == value)
                    return;
                _hasContext = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// True only when something was loaded, nothing is displayed and a search term is set.
        /// Example: 12 loaded contexts and a search with no match.
        /// </summary>
        public bool HasDataButNoSearchResult => _contexts.Count > 0
                                                && !Contexts.Any()
                                                && !String.IsNullOrEmpty(SearchText);
        public bool HasData => _contexts.Count > 0;

        bool _hasTooManyContexts;
        public bool HasTooManyContexts
        {
            get => _hasTooManyContexts;
            set
            {
                if (_hasTooManyContexts == value)
                    return;
                _hasTooManyContexts = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// Example: 9 loaded contexts give false, 10 give true.
        /// </summary>
        public bool ShouldShowSearch => _contexts.Count > MaxContextsToShow;

        Command loadItemsCommand;
        public Command LoadItemsCommand
        {
            get => loadItemsCommand;
            set
            {
                if (Equals(loadItemsCommand, value))
                    return;
                loadItemsCommand = value;
                RaisePropertyChanged();
            }
        }

        Command cancelCommand;
        public Command CancelCommand
        {
            get => cancelCommand;
            set
            {
                if (Equals(cancelCommand, value))
                    return;
                cancelCommand = value;
                RaisePropertyChanged();
            }
        }

        Command showAllCommand;
        public Command ShowAllCommand
        {
            get => showAllCommand;
            set
            {
                if (Equals(showAllCommand, value))
                    return;
                showAllCommand = value;
                RaisePropertyChanged();
            }
        }

        Command selectRestaurantCommand;
        public Command SelectRestaurantCommand
        {
            get => selectRestaurantCommand;
            set
            {
                if (Equals(selectRestaurantCommand, value))
                    return;
                selectRestaurantCommand = value;
                RaisePropertyChanged();
            }
        }

        public string SearchText
        {
            set
            {
                if (_searchString == value)
                    return;

                // A null value is stored as an empty string, so the filter treats a cleared box as
                // no search.
                _searchString = value ?? string.Empty;
                RaisePropertyChanged("HasDataButNoSearchResult");
                RaisePropertyChanged();
                // Not awaited: the setter returns at once and the filtered list arrives after the
                // throttle delay.
                FilterAsync();
            }
            get => _searchString;
        }
        #endregion

        #region ctor
        public ContextPageModel(ITaltetoEnvironment environment, ISessionService sessionService,
            IClaimMasterDataService claimMasterDataService, ILookupService lookupService,
            IGdprService gdprService)
        {
            _environment = environment;
            _sessionService = sessionService;
            _claimMasterDataService = claimMasterDataService;
            _lookupService = lookupService;
            _gdprService = gdprService;

            LoadItemsCommand = new Command(async () => await LoadItems());
            SelectRestaurantCommand = new Command<ContextGroup>(SelectRestaurant);
            SecondaryCommand = new Command(ResetLogin);
            ShowAllCommand = new Command(ShowAllContexts);
            // Read once at construction; nothing on this page updates it later.
            HasContext = _contextService.HasContext;
        }
        #endregion

        #region methods

        private async Task LoadItems()
        {
            // The offline check comes before the IsLoading guard, so the alert appears even while
            // a load is running.
            if (!IsConnected)
            {
                await _dialogService.ShowAlertAsync(
                    GetTranslationForKey("context.alert.contextrefresherror.label"),
                    GetTranslationForKey("generic.error.erroroccurredtitle.label"),
                    GetTranslationForKey("generic.alert.ok.button"));
                return;
            }
            // Drops overlapping loads, for example Init and a ConnectionRestored event arriving
            // close together.
            if (IsLoading)
                return;
            IsLoading = true;
            try
            {
                // Clearing first leaves the displayed list empty while the request runs, and it
                // stays empty if the request fails.
                Contexts.Clear();
                var contexts = await _contextService.GetContextAsync(Talteto.Shared.Settings.DisplayableId, Constants.TaltetoApplicationKey, _environment.TaltetoEnvironmentKey);

                _contexts.ReplaceRange(contexts.OrderBy(x => x.ContextData.ClocKeyNumeric));
                TotalContextCount = _contexts.Count;

                // Example: 7 contexts are copied straight into Contexts; 15 leave Contexts empty
                // and set HasTooManyContexts, so the user searches or chooses show all.
                if (_contexts.Count <= MaxContextsToShow)
                {
                    Contexts.ReplaceRange(contexts.OrderBy(x => x.ContextData.ClocKeyNumeric));
                }
                else
                {
                    HasTooManyContexts = true;
                }

                // These are computed properties without setters, so their change must be raised by
                // hand after _contexts is refilled.
                RaisePropertyChanged(nameof(ShouldShowSearch));
                RaisePropertyChanged(nameof(HasData));
                RaisePropertyChanged(nameof(HasDataButNoSearchResult));
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
                await _dialogService.ShowAlertAsync(
                    GetTranslationForKey("context.alert.contextrefresherror.label"),
                    GetTranslationForKey("generic.error.erroroccurredtitle.label"),
                    GetTranslationForKey("generic.alert.ok.button"));
            }
            finally
            {
                // Runs after both success and failure so the page never stays in a loading state;
                // IsBusy is cleared too in case a filter set it.
                IsLoading = false;
                IsBusy = false;
            }
        }

        /// <summary>
        /// async void because it is bound as a command, so exceptions are caught here where no
        /// caller could observe them.
        /// </summary>
        public async void ResetLogin()
        {
            try
            {
                // Offline, the user must confirm first, and answering no leaves everything
                // unchanged; online the logout happens directly. In both paths the session is
                // logged out before the app switches to the login page.
                if (!IsConnected)
                {
                    var result = await _dialogService.ConfirmAsync(
                GetTranslationForKey("elrovo.nativeapp.context.alert.offlinecontext.label"),
                GetTranslationForKey("generic.error.appofflinetitle.label"),
                GetTranslationForKey("generic.alert.yes.label"),
                GetTranslationForKey("generic.alert.no.label"));

                    if (result)
                    {
                        IsLoading = true;
                        await _sessionService.Logout();
                        IsLoading = false;
                        ((App)Application.Current).SwitchTo<LoginPageModel>();
                    }
                }
                else
                {
                    IsLoading = true;
                    await _sessionService.Logout();
                    IsLoading = false;
                    ((App)Application.Current).SwitchTo<LoginPageModel>();
                }
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
            }
        }

        async void SelectRestaurant(ContextGroup item)
        {
            if (item is null)
                return;

            if (!IsConnected)
            {
                await ShowOfflineMessage();
                return;
            }

            // Choosing the context that is already active skips every check and simply closes this
            // page.
            if (Context?.ContextData != null && !string.IsNullOrEmpty(Context?.ContextData.ClocKey) &&
            item.ContextData.ClocKey == Context.ContextData.ClocKey)
            {
                await Back(null);
                return;
            }

            IsLoading = true;

            try
            {
                // Availability is checked for the key built as "LdeKey.CustKey". If this check or
                // the version check fails, the app moves to an information page and the session is
                // not switched.
                if (!await _contextService.AppIsAvailableForStoreAndCountry(_environment.ContextNativeAppIdentifier,
                $"{item.ContextData.LdeKey}.{item.ContextData.CustKey}", "GA"))
                {
                    (Application.Current as App)?.SwitchTo<NotAvailableInStoreOrCountryPageModel>(false);
                    return;
                }
                else if (await _contextService.IsNewMajorVersionAvailable(_environment.ContextNativeAppIdentifier, AppInfo.Version, "GA"))
                {
                    (Application.Current as App)?.SwitchTo<NewAppVersionPageModel>(false);
                    return;
                }

                // PreloadRequiredData reads the ClocKey from Context, so it runs only after the
                // switch.
                await _sessionService.SwitchContext(item);

                //Kick off downloads
                await PreloadRequiredData();

                var gdpr = await _gdprService.GetGdprAcceptanceState();
                // Acceptance is required only when the service flags it and both deploy and
                // release keys are non-empty; a null flag counts as false. The user goes to
                // onboarding, carrying this state, when onboarding is recorded as not yet shown or
                // acceptance is required. The else branch is reached only when acceptance is not
                // required, so it always stores true for onboarding shown before opening the
                // authenticated page.
                bool isGdprAcceptanceRequired = gdpr.HasToBeAcknowledged.GetValueOrDefault() &&
                    !string.IsNullOrEmpty(gdpr.DeployKey) &&
                    !string.IsNullOrEmpty(gdpr.ReleaseKey); ;

                // Redirect to onboarding carousel if ...
                if ((Settings.IsOnboardingShownSet && !Settings.IsOnboardingShown) || // the onboarding was not shown after the app has been installed 
                    isGdprAcceptanceRequired) // or new onboarding cards were available
                {
                    (Application.Current as App)?.SwitchTo<OnboardingPageModel>(true, gdpr);
                }
                else
                {
                    // set "Onboarding shown" to true if no gdpr info are available
                    Settings.IsOnboardingShown = !isGdprAcceptanceRequired;

                    // redirect to page which requires gdpr acceptance
                    (Application.Current as App)?.SwitchToAuthenticatedPage();
                }
            }
            catch (Exception ex)
            {
                // Covers failures from the checks, the switch, the preload and the acceptance
                // lookup alike, all reported under the same alert.
                _errorReportingService.ReportError(ex);
                await _dialogService.ShowAlertAsync(
                    GetTranslationForKey("context.alert.cannotswitchcontext.label"),
                    GetTranslationForKey("generic.error.erroroccurredtitle.label"),
                    GetTranslationForKey("generic.alert.ok.button"));
            }
            finally
            {
                // Also runs after the early returns to the unavailable or new-version pages.
                IsLoading = false;
            }
        }

        /// <summary>
        /// Starts both downloads together; the returned task completes when both finish. The catch
        /// only sees exceptions thrown while starting them, while a fault inside either task
        /// surfaces at the await in SelectRestaurant and is handled there.
        /// </summary>
        Task PreloadRequiredData()
        {
            try
            {
                return Task.WhenAll(
                    new List<Task>() {
                        _claimMasterDataService.GetClaimsMasterData(Context.ContextData.ClocKey, true),
                        _lookupService.GetLookupData()
                    });
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
                // A completed task lets the caller continue as if preloading had finished.
                return Task.FromResult(0);
            }
        }

        /// <summary>
        /// Shows the full list whatever its size, for example all 15 contexts, and hides the
        /// too-many notice.
        /// </summary>
        void ShowAllContexts(object obj)
        {
            Contexts = new ObservableRangeCollection<ContextGroup>(_contexts);
            RaisePropertyChanged("HasData");
            RaisePropertyChanged("HasDataButNoSearchResult");
            HasTooManyContexts = false;
        }

        async Task FilterAsync()
        {
            try
            {
                // With an empty search or nothing loaded, the displayed list is emptied and the
                // too-many notice is set again when more than nine contexts were loaded.
                if (string.IsNullOrEmpty(_searchString) || _contexts?.Count == 0)
                {
                    Contexts.Clear();
                    HasTooManyContexts = _contexts.Count > MaxContextsToShow;
                    RaisePropertyChanged("HasData");
                    RaisePropertyChanged("HasDataButNoSearchResult");
                    return;
                }
                HasTooManyContexts = false;
                IsBusy = true;

                // Example: typing "b", "be" and "ber" within 1500 ms cancels the first two delays,
                // so the filter runs once, for "ber".
                var oldCts = Interlocked.Exchange(ref throttleCts, new CancellationTokenSource());
                oldCts.Cancel();
                // The delay uses the new source's token. If a later keystroke cancels it,
                // OnlyOnRanToCompletion skips the continuation and awaiting it throws
                // TaskCanceledException, which the last catch ignores.
                await Task.Delay(TimeSpan.FromMilliseconds(_validationDelay), throttleCts.Token)
                        .ContinueWith(t =>
                        {
                            try
                            {
                                // Case-insensitive substring match on City, ClocKey or Street.
                                // _searchString is read when the continuation runs, so it holds
                                // the newest term.
                                var results = _contexts
                                        .Where(x => x.ContextData.City.ToLowerInvariant().Contains(_searchString.ToLowerInvariant())
                                                    || x.ContextData.ClocKey.ToLowerInvariant().Contains(_searchString.ToLowerInvariant())
                                                    || x.ContextData.Street.ToLowerInvariant().Contains(_searchString.ToLowerInvariant()));

                                // The continuation is scheduled on the synchronization context
                                // captured when the filter started, so the bound collection is
                                // replaced there.
                                Contexts = new ObservableRangeCollection<ContextGroup>(results.ToList());
                                RaisePropertyChanged("HasData");
                                RaisePropertyChanged("HasDataButNoSearchResult");
                            }
                            catch (Exception ex)
                            {
                                _errorReportingService.ReportError(ex);
                            }
                            finally
                            {
                                // Runs only for a filter that was not cancelled; a cancelled run
                                // leaves IsBusy for the newer run to clear.
                                IsBusy = false;
                            }

                        }, CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.FromCurrentSynchronizationContext())
                        .ConfigureAwait(false);


            }
            catch (Exception exception) when (!(exception is TaskCanceledException))
            {
                // Any other failure is reported; cancellations caused by throttling fall through
                // to the next handler and are ignored.
                _errorReportingService.ReportError(exception);
            }
            catch (TaskCanceledException)
            {
                //throttled, ignore
            }
        }
        #endregion

        #region events

        /// <summary>
        /// Loads the contexts as soon as the page model is initialised.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);

            await LoadItems();
        }

        protected override async Task Back(object data)
        {
            // Closes this page and passes data back to the page below; SelectRestaurant uses it
            // when the active context is picked again.
            await PopPageModel(data, true);
        }

        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            base.ViewIsAppearing(sender, e);

            // Subscribed only while the page is visible and removed when it disappears, so
            // repeated appearances do not stack handlers and a hidden page does not reload.
            ConnectionRestored += ContextPageModel_ConnectionRestored;
        }

        protected override void ViewIsDisappearing(object sender, EventArgs e)
        {
            base.ViewIsDisappearing(sender, e);

            ConnectionRestored -= ContextPageModel_ConnectionRestored;
        }

        /// <summary>
        /// Reloads the list once connectivity returns; the IsLoading guard in LoadItems drops this
        /// call if a load is already running.
        /// </summary>
        protected async void ContextPageModel_ConnectionRestored(object sender, EventArgs e)
        {
            await LoadItems();
        }
        #endregion
    }
}
