/*
 * Page model for a news stream. It loads news items grouped by date from INewsStreamService and
 * keeps that unfiltered dictionary in _allItems. Whenever the data, the search text or the filter
 * changes, it rebuilds the bound NewsItems groups through Repopulate and ApplyFilter. Commands
 * open the filter page, open the details page for one item, refresh the list, and mark all items
 * read through a confirmation overlay. The filter page sends back either a filter view model or
 * true through ReverseInit. ConnectionRestored reloads the list only between ViewIsAppearing and
 * ViewIsDisappearing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using FreshMvvm;
using Talteto.Models.Shared.StaticContent;
using Talteto.Shared.Controls.Overlays;
using Talteto.Shared.Helpers;
using Talteto.Shared.Services.Restaurant.Interfaces;
using ElroVo.ViewModels;
using ElroVo.ViewModels.Filters;
using MvvmHelpers;
using Xamarin.Forms;

namespace ElroVo.PageModels.Restaurant
{
    public class NewsStreamPageModel : BasePageModel
    {
        /// <summary>
        /// Latest service result keyed by date, kept unfiltered so a new search or filter can be
        /// applied again without fetching.
        /// </summary>
        private Dictionary<DateTime, List<StaticContentItem>> _allItems = new Dictionary<DateTime, List<StaticContentItem>>();
        private ObservableRangeCollection<NewsStreamGrouping> _newsItems = new ObservableRangeCollection<NewsStreamGrouping>();
        /// <summary>
        /// Holds the search string and the show flags; LoadItems also stores the flattened item
        /// list on it, and OpenFilter hands it to the filter page as init data.
        /// </summary>
        private NewsStreamFilterViewModel _filter = new NewsStreamFilterViewModel();
        /// <summary>
        /// Set while the filter page push is awaited, so repeated taps on the filter command push
        /// only one page.
        /// </summary>
        private bool _isOpening = false;
        /// <summary>
        /// Repopulate changes this collection in place with Clear and ReplaceRange, so these setter
        /// notifications only fire when the whole collection is replaced.
        /// </summary>
        public ObservableRangeCollection<NewsStreamGrouping> NewsItems
        {
            get => _newsItems;
            set
            {
                if (Equals(_newsItems, value))
                {
                    return;
                }

                _newsItems = value;
                RaisePropertyChanged(nameof(HasData));
                RaisePropertyChanged(nameof(TotalUnreadCount));
                RaisePropertyChanged(nameof(ShowTotalUnreadCount));
                RaisePropertyChanged(nameof(NewsItems));
            }
        }

        public NewsStreamFilterViewModel Filter
        {
            get => _filter;
            set
            {
                if (Equals(_filter, value))
                {
                    return;
                }

                _filter = value;
                // HasData and SearchText both read from the filter or the list, so bindings on
                // them are refreshed together with Filter.
                RaisePropertyChanged(nameof(HasData));
                RaisePropertyChanged(nameof(SearchText));
                RaisePropertyChanged(nameof(Filter));
            }
        }

        private readonly INewsStreamService _newsStreamService;
        private ICommand _refreshCommand;
        public ICommand RefreshCommand
        {
            get => _refreshCommand;
            set
            {
                if (Equals(_refreshCommand, value))
                {
                    return;
                }

                _refreshCommand = value;
                RaisePropertyChanged(nameof(RefreshCommand));
            }
        }

        private ICommand _newsItemSelectedCommand;
        public ICommand NewsItemSelectedCommand
        {
            get => _newsItemSelectedCommand;
            set
            {
                if (Equals(_newsItemSelectedCommand, value))
                {
                    return;
                }

                _newsItemSelectedCommand = value;
                RaisePropertyChanged(nameof(NewsItemSelectedCommand));
            }
        }

        private ICommand _markAllAsReadCommand;
        public ICommand MarkAllAsReadCommand
        {
            get => _markAllAsReadCommand;
            set
            {
                if (Equals(_markAllAsReadCommand, value))
                {
                    return;
                }

                _markAllAsReadCommand = value;
                RaisePropertyChanged(nameof(MarkAllAsReadCommand));
            }
        }

        private ICommand _openFilterCommand;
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
                RaisePropertyChanged(nameof(OpenFilterCommand));
            }
        }

        private Overlay _markAllAsReadOverlay;
        /// <summary>
        /// Built in SetupOverlays and shown by ShowMarkAllAsReadOverlay when SecondaryCommand runs.
        /// </summary>
        protected Overlay MarkAllAsReadOverlay
        {
            get => _markAllAsReadOverlay;
            set
            {
                if (Equals(_markAllAsReadOverlay, value))
                {
                    return;
                }

                _markAllAsReadOverlay = value;
                RaisePropertyChanged(nameof(MarkAllAsReadOverlay));
            }
        }

        private bool _overlayLoading;
        public bool IsOverlayLoading
        {
            get => _overlayLoading;
            private set
            {
                if (_overlayLoading == value)
                {
                    return;
                }

                _overlayLoading = value;
                RaisePropertyChanged(nameof(IsOverlayLoading));
            }
        }

        /// <summary>
        /// Counts groups, not items; an empty list means the filter or the service left nothing to
        /// show.
        /// </summary>
        public bool HasData => NewsItems.Count > 0;

        private bool _isLoadingNewsStream;
        public bool IsLoadingNewsStream
        {
            get => _isLoadingNewsStream;
            set
            {
                if (_isLoadingNewsStream == value)
                {
                    return;
                }

                _isLoadingNewsStream = value;
                RaisePropertyChanged(nameof(IsLoadingNewsStream));
            }
        }

        private bool _isRefreshing;
        public bool IsRefreshing
        {
            get => _isRefreshing;
            set
            {
                if (_isRefreshing == value)
                {
                    return;
                }

                _isRefreshing = value;
                RaisePropertyChanged(nameof(IsRefreshing));
            }
        }
        /// <summary>
        /// Counts unread items across the filtered groups on every read. Example: groups holding 3
        /// and 2 items, one read in each, give 3. A pinned item is counted once, because
        /// ApplyFilter removes it from its date group.
        /// </summary>
        public int TotalUnreadCount => NewsItems.SelectMany(g => g).Count(newsitem => !newsitem.IsRead);
        public bool ShowTotalUnreadCount => TotalUnreadCount > 0;

        /// <summary>
        /// A null value is stored as an empty string and stops there, without repopulating. Any
        /// other new value filters the cached items again at once, with no service call.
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
                Filter.SearchString = value ?? string.Empty;
                if (value == null)
                {
                    return;
                }
                Filter.SearchString = value;
                Repopulate();
                RaisePropertyChanged(nameof(TotalUnreadCount));
                RaisePropertyChanged(nameof(ShowTotalUnreadCount));
                RaisePropertyChanged(nameof(SearchText));
                RaisePropertyChanged(nameof(Filter));
            }
        }

        /// <summary>
        /// The async commands await their tasks inside the lambdas; SecondaryCommand only opens the
        /// mark-all-as-read overlay and does not call the service itself.
        /// </summary>
        public NewsStreamPageModel(INewsStreamService newsStreamService)
        {
            this._newsStreamService = newsStreamService;

            MarkAllAsReadCommand = new Command(async () =>
            {
                await MarkAllAsRead();
            });

            OpenFilterCommand = new Command(async () =>
            {
                await OpenFilter();
            });

            RefreshCommand = new Command(async () =>
            {
                await LoadItems(true, true);
            });

            NewsItemSelectedCommand = new Command<StaticContentItem>(async (StaticContentItem item) =>
            {
                await ItemSelected(item);
            });

            SecondaryCommand = new Command(() =>
            {
                ShowMarkAllAsReadOverlay();
            });
        }

        public override async void Init(object initData)
        {
            base.Init(initData);
            // Exceptions are caught inside LoadItems, which keeps this async void from crashing
            // the app. Offline, the load is not forced, so the cached news shows.
            await LoadItems(forceRefresh: IsConnected);
        }

        /// <summary>
        /// A returned true forces a reload from the service. A returned filter view model replaces
        /// Filter and reloads without forcing, so cached data is filtered again. Any other value is
        /// ignored.
        /// </summary>
        public override async void ReverseInit(object returnedData)
        {
            if (returnedData is bool b && b)
            {
                await LoadItems(forceRefresh: true);
                return;
            }

            if (returnedData == null || !(returnedData is NewsStreamFilterViewModel))
            {
                return;
            }
            Filter = returnedData as NewsStreamFilterViewModel;
            RaisePropertyChanged(nameof(Filter));
            RaisePropertyChanged(nameof(HasData));
            await LoadItems();
        }

        /// <summary>
        /// Passes the current Filter instance to the filter page, which can hand a filter back
        /// through ReverseInit.
        /// </summary>
        private async Task OpenFilter()
        {
            if (_isOpening)
            {
                return;
            }
            _isOpening = true;
            await this.PushPageModel<NewsStreamFilterPageModel>(Filter, true);
            _isOpening = false;
        }

        /// <summary>
        /// Offline, only the offline message is shown. Online, it shows a busy overlay, calls the
        /// service, tracks the event and force-reloads so read states come back from the service.
        /// The finally block hides the overlay even when a step throws.
        /// </summary>
        private async Task MarkAllAsRead()
        {
            try
            {
                if (!IsConnected)
                {
                    await ShowOfflineMessage();
                    return;
                }

                ShowIsBusyOverlay(GetTranslationForKey("newsstream.popup.markingasread.label"));
                await _newsStreamService.MarkAllMessagesAsRead();
                _trackerService.TrackEvent("news stream", "mark all as read");
                await LoadItems(true, true);
            }
            catch (Exception e)
            {
                _errorReportingService.ReportError(e);
            }
            finally
            {
                IsOverlayLoading = false;
                IsOverlayVisible = false;
            }
        }

		/// <summary>
		/// refresh selects the pull-to-refresh indicator (IsRefreshing) instead of IsLoading, and
		/// forceRefresh is passed to the service. Exceptions are reported and swallowed, and the
		/// finally block clears both indicators. Because of this, the async void callers cannot
		/// crash.
		/// </summary>
		private async Task LoadItems(bool refresh = false, bool forceRefresh = false)
		{
			try
			{
				this.HasCachedData = true; //default showing the cached content

				// A forced load needs the network, so offline it only shows the message and leaves
				// the current list as it is.
				if (!IsConnected && forceRefresh)
				{
					this.IsLoading = false;
					await ShowOfflineMessage();
					return; //don't redo the list if there is no item to get (pull to refresh double-call back because of no connectivity)
				}

				// Stops a second load while a non-refresh load is running. A refresh leaves
				// IsLoading false, so this check does not block it.
				if (IsLoading)
				{
					return;
				}

				IsLoading = !refresh;
				IsRefreshing = refresh;

				Dictionary<DateTime, List<StaticContentItem>> temp = await _newsStreamService.GetAllNewsItems(forceRefresh);
				this._allItems = temp;

				// Writes the backing field directly, so no Filter change notification is raised
				// here.
				_filter.NewsItems = Flatten(this._allItems);
				_trackerService.TrackEvent("news stream", "open overview", string.Empty, Filter.NewsItems.Count);		
				
				// An empty result while online leaves NewsItems as it was. HasCachedData becomes
				// false only when the result is empty and the device is offline.
				if (temp.Any())
				{
					Repopulate();
					HasCachedData = true;
					RaisePropertyChanged(nameof(HasData));
					RaisePropertyChanged(nameof(TotalUnreadCount));
					RaisePropertyChanged(nameof(ShowTotalUnreadCount));
				}
				else if (!IsConnected)
				{
					HasCachedData = false;
					RaisePropertyChanged(nameof(HasCachedData));
				}
			}
			catch (Exception e)
			{
				_errorReportingService.ReportError(e);
			}
			finally
			{
				IsLoading = false;
				IsRefreshing = false;
			}
		}

        /// <summary>
        /// Joins every date group's list in dictionary order into one list; an empty dictionary
        /// gives an empty list.
        /// </summary>
        private List<StaticContentItem> Flatten(Dictionary<DateTime, List<StaticContentItem>> newsItems)
        {
            List<StaticContentItem> result = new List<StaticContentItem>();
            foreach (KeyValuePair<DateTime, List<StaticContentItem>>
                group in newsItems)
            {
                result.AddRange(group.Value);
            }
            return result;
        }

        /// <summary>
        /// Returns an empty collection when Filter is null. Otherwise it builds an optional
        /// "pinned" group first, then one group per date, newest first. The search is a
        /// case-insensitive substring match on the long or the short description. Severity maps LOW
        /// to ShowNormal, HIGH to ShowUrgent and NORMAL to ShowImportant.
        /// </summary>
        private IEnumerable<NewsStreamGrouping> ApplyFilter(Dictionary<DateTime, List<StaticContentItem>> allItems)
        {
            ObservableRangeCollection<NewsStreamGrouping> results = new ObservableRangeCollection<NewsStreamGrouping>();

            if (Filter == null)
            {
                return results;
            }

            // Each flag group passes every item when all of its flags are false. Example: with
            // ShowUnread true and ShowRead and ShowPinned false, a read, unpinned item fails. The
            // same item passes if all three flags are false.
            IEnumerable<StaticContentItem> pinnedItems = allItems.SelectMany(g => g.Value).Where(x => x.IsPinned).Where(x => x.LongDescription.ToLowerInvariant().Contains(Filter.SearchString.ToLowerInvariant()) || x.ShortDescription.ToLowerInvariant().Contains(Filter.SearchString.ToLowerInvariant())).Where(x => (!Filter.ShowRead && !Filter.ShowUnread && !Filter.ShowPinned) || ((x.IsRead && Filter.ShowRead) || (!x.IsRead && Filter.ShowUnread) || (x.IsPinned && Filter.ShowPinned))).Where(x => (!Filter.ShowNormal && !Filter.ShowUrgent && !Filter.ShowImportant) || ((x.Severity == "LOW" && Filter.ShowNormal) || (x.Severity == "HIGH" && Filter.ShowUrgent) || (x.Severity == "NORMAL" && Filter.ShowImportant))).ToList();
            if (pinnedItems.Any())
            {
                // Sorts HIGH (2) before NORMAL (1) before any other severity (0), and newest
                // PostDate first within the same severity; here the severity check ignores case.
                IOrderedEnumerable<StaticContentItem> finalList = pinnedItems
                    .OrderByDescending(x =>
                    {
                        if (x.Severity.ToUpperInvariant() == "HIGH")
                        {
                            return 2;
                        }
                        if (x.Severity.ToUpperInvariant() == "NORMAL")
                        {
                            return 1;
                        }
                        return 0;
                    })
                    .ThenByDescending(x => x.PostDate);
                if (finalList.Any())
                {
                    results.Add(new NewsStreamGrouping(GetTranslationForKey("newsstream.grouping.pinned.label"), finalList));
                    // Rebuilds the dictionary without the items already placed in the pinned
                    // group, and drops date keys whose list ends up empty. Reassigning the
                    // parameter leaves _allItems unchanged.
                    Dictionary<DateTime, List<StaticContentItem>> m = new Dictionary<DateTime, List<StaticContentItem>>();
                    foreach (KeyValuePair<DateTime, List<StaticContentItem>> group in allItems)
                    {
                        List<StaticContentItem> staticContentItems = new List<StaticContentItem>();
                        foreach (StaticContentItem item in group.Value)
                        {
                            // Contains tests the materialized pinned list with the items'
                            // equality, so each such item appears only in the pinned group.
                            if (pinnedItems.Contains(item))
                            {
                                continue;
                            }
                            staticContentItems.Add(item);
                        }
                        if (staticContentItems.Any())
                        {
                            m.Add(group.Key, staticContentItems);
                        }
                        allItems = m;
                    }
                }
            }

            // Each date group is filtered and sorted again the same way as the pinned items, and
            // the key is formatted with the standard "Y" year-month pattern. Groups left with no
            // items are skipped.
            foreach (KeyValuePair<DateTime, List<StaticContentItem>> newsitem in allItems.OrderByDescending(newsitem => newsitem.Key))
            {
                IOrderedEnumerable<StaticContentItem> list = newsitem.Value.Where(x => (x.LongDescription.ToLowerInvariant().Contains(Filter.SearchString.ToLowerInvariant())) || x.ShortDescription.ToLowerInvariant().Contains(Filter.SearchString.ToLowerInvariant())).Where(x => (!Filter.ShowRead && !Filter.ShowUnread && !Filter.ShowPinned) || ((x.IsRead && Filter.ShowRead) || (!x.IsRead && Filter.ShowUnread) || (x.IsPinned && Filter.ShowPinned))).Where(x => (!Filter.ShowNormal && !Filter.ShowUrgent && !Filter.ShowImportant) || ((x.Severity == "LOW" && Filter.ShowNormal) || (x.Severity == "HIGH" && Filter.ShowUrgent) || (x.Severity == "NORMAL" && Filter.ShowImportant))).OrderByDescending(x =>
                    {
                        if (x.Severity == "HIGH")
                        {
                            return 2;
                        }
                        if (x.Severity == "NORMAL")
                        {
                            return 1;
                        }
                        return 0;
                    })
                    .ThenByDescending(x => x.PostDate);
                if (!list.Any())
                {
                    continue;
                }
                results.Add(new NewsStreamGrouping(newsitem.Key.ToString("Y"), list));
            }

            return results;
        }

        /// <summary>
        /// Sets IsLoadingNewsStream for the duration of the rebuild; the finally block clears it
        /// even if ApplyFilter throws.
        /// </summary>
        private void Repopulate()
        {
            IsLoadingNewsStream = true;

            try
            {
                IEnumerable<NewsStreamGrouping> result = ApplyFilter(this._allItems);
                NewsItems.Clear();
                // Clear before ReplaceRange empties the collection even when the filter gives no
                // groups.
                NewsItems.ReplaceRange(result);
                RaisePropertyChanged(nameof(HasData));
            }
            finally
            {
                IsLoadingNewsStream = false;
            }
        }

        /// <summary>
        /// A null selection is ignored. The tracking label joins the item's StatContId, short
        /// description and severity with " - " before the details page is pushed with the item.
        /// </summary>
        private async Task ItemSelected(StaticContentItem item)
        {
            if (item == null)
            {
                return;
            }
            this._trackerService.TrackEvent("news stream", "read message", string.Format(
                "{0} - {1} - {2}",
                item.StatContId,
                item.ShortDescription,
                item.Severity));
            await this.PushPageModel<NewsStreamDetailsPageModel>(item, false);
        }

        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            base.ViewIsAppearing(sender, e);

            // Added here and removed on disappearing, so a restored connection reloads only while
            // the page is visible and the handler is attached once per appearance.
            this.ConnectionRestored += NewsStreamPageModel_ConnectionRestored;
        }

        protected override void ViewIsDisappearing(object sender, EventArgs e)
        {
            base.ViewIsDisappearing(sender, e);

            this.ConnectionRestored -= NewsStreamPageModel_ConnectionRestored;
        }

        /// <summary>
        /// Reloads as a refresh without forcing, so the service decides whether to fetch. LoadItems
        /// catches its own exceptions.
        /// </summary>
        protected async void NewsStreamPageModel_ConnectionRestored(object sender, EventArgs e)
        {
            await LoadItems(true);
        }

        protected override void SetupOverlays()
        {
            base.SetupOverlays();

            // The overlay content is the view found under the "MarkAllAsReadOverlay" resource key
            // on CurrentPage, shown inside the default menu template.
            this.MarkAllAsReadOverlay = new Overlay
            {
                Template = new ControlTemplate(typeof(DefaultMenuOverlayTemplate)),
                Content = ResourceFinder.GetLocalResource<View>(CurrentPage, "MarkAllAsReadOverlay")
            };
        }

        private void ShowMarkAllAsReadOverlay()
        {
            // The title is set before the overlay is shown, so the overlay opens with the
            // translated actions label.
            OverlayTitle = GetTranslationForKey("newsstream.popup.actions.label");
            ShowOverlay(MarkAllAsReadOverlay);
        }
    }
}
