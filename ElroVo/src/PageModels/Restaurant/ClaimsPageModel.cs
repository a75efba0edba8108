/*
 * Page model for the restaurant claims list. It fetches claims from the claim service and keeps
 * the full list in _allClaims. It then rebuilds GroupedItems by sorting and searching that list
 * through ApplyFilter and splitting the result into a draft group and a sent group. Commands built
 * in the constructor route taps to loading, refreshing, deleting, creating, opening a claim and
 * opening the filter page. LoadItems is entered from Init, from ReverseInit when the filter page
 * returns a filter, from the "ClaimSaved" message, after a successful draft delete, and on
 * ConnectionRestored while the view is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using FormsToolkit;
using FreshMvvm;
using Talteto.Models.Enums;
using Talteto.Models.Restaurant.Claims;
using Talteto.Shared.Controls;
using Talteto.Shared.Extensions;
using Talteto.Shared.Services.Restaurant.Interfaces;
using ElroVo.ViewModels.Filters;
using MvvmHelpers;
using Xamarin.Forms;

namespace ElroVo.PageModels.Restaurant
{
	public class ClaimsPageModel : BasePageModel
	{
		/// <summary>
		/// Guards OpenFilter so a second tap while the filter page is being pushed does not push it
		/// again.
		/// </summary>
		bool _isOpening;
		/// <summary>
		/// Unfiltered claims from the last successful fetch; Repopulate starts from this list, so
		/// search changes can be reapplied without fetching again.
		/// </summary>
		List<Claim> _allClaims = new List<Claim>();

		#region Public Props
		readonly IClaimService _claimService;

		/// <summary>
		/// Holds at most two groups, drafts then sent, each added only when it is non-empty;
		/// HasData reads its count.
		/// </summary>
		ObservableRangeCollection<Grouping<string, Claim>> _groupedItems = new ObservableRangeCollection<Grouping<string, Claim>>();
		public ObservableRangeCollection<Grouping<string, Claim>> GroupedItems
		{
			get
			{
				return _groupedItems;
			}
			set
			{
				if (Equals(_groupedItems, value))
				{
					return;
				}

				_groupedItems = value;

				// HasData is derived from GroupedItems and has no setter, so it is raised here
				// alongside it.
				RaisePropertyChanged(nameof(HasData));
				RaisePropertyChanged(nameof(GroupedItems));
			}
		}

		public bool HasData
		{
			get
			{
				return GroupedItems.Count > 0;
			}
		}

		bool _isLoadingClaims;
		public bool IsLoadingClaims
		{
			get { return _isLoadingClaims; }
			set
			{
				if (_isLoadingClaims == value)
				{
					return;
				}

				_isLoadingClaims = value;

				RaisePropertyChanged(nameof(IsLoadingClaims));
			}
		}

		ClaimFilterViewModel _filter = new ClaimFilterViewModel { SortDirection = SortDirection.Desc, SortField = ClaimsSortOption.ClaimId };
		public ClaimFilterViewModel Filter
		{
			get { return _filter; }
			set
			{
				if (Equals(_filter, value))
				{
					return;
				}

				_filter = value;

				// SearchText reads through Filter, so replacing Filter also changes what
				// SearchText returns.
				RaisePropertyChanged(nameof(SearchText));
				RaisePropertyChanged(nameof(Filter));
			}
		}

		ICommand _openFilterCommand;
		public ICommand OpenFilterCommand
		{
			get
			{
				return _openFilterCommand;
			}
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

		public string SearchText
		{
			get
			{
				return Filter.SearchString;
			}
			set
			{
				if (Filter.SearchString == value)
				{
					return;
				}

				// A null value stores an empty string but skips the repopulate and notifications
				// below; any non-null value, even an empty one, re-runs filtering on the cached
				// list without calling the service.
				Filter.SearchString = value ?? string.Empty;

				if (value != null)
				{
					Filter.SearchString = value;

					Repopulate();
					RaisePropertyChanged(nameof(SearchText));
					RaisePropertyChanged(nameof(Filter));
				}
			}
		}

		ICommand _addCommand;
		public ICommand AddCommand
		{
			get
			{
				return _addCommand;
			}
			set
			{
				if (Equals(_addCommand, value))
				{
					return;
				}

				_addCommand = value;

				RaisePropertyChanged(nameof(AddCommand));
			}
		}

		ICommand _loadItemsCommand;
		public ICommand LoadItemsCommand
		{
			get
			{
				return _loadItemsCommand;
			}
			set
			{
				if (Equals(_loadItemsCommand, value))
				{
					return;
				}

				_loadItemsCommand = value;

				RaisePropertyChanged(nameof(LoadItemsCommand));
			}
		}

		ICommand _refreshCommand;
		public ICommand RefreshCommand
		{
			get
			{
				return _refreshCommand;
			}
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

		ICommand _createClaimCommand;
		public ICommand CreateClaimCommand
		{
			get
			{
				return _createClaimCommand;
			}
			set
			{
				if (Equals(_createClaimCommand, value))
				{
					return;
				}

				_createClaimCommand = value;

				RaisePropertyChanged(nameof(CreateClaimCommand));
			}
		}

		ICommand _deleteClaimCommand;
		public ICommand DeleteClaimCommand
		{
			get
			{
				return _deleteClaimCommand;
			}
			set
			{
				if (Equals(_deleteClaimCommand, value))
				{
					return;
				}

				_deleteClaimCommand = value;

				RaisePropertyChanged(nameof(DeleteClaimCommand));
			}
		}

		ICommand _claimSelectedCommand;
		public ICommand ClaimSelectedCommand
		{
			get
			{
				return _claimSelectedCommand;
			}
			set
			{
				if (Equals(_claimSelectedCommand, value))
				{
					return;
				}

				_claimSelectedCommand = value;

				RaisePropertyChanged(nameof(ClaimSelectedCommand));
			}
		}

		ICommand _loadMoreClaimsCommand;
		public ICommand LoadMoreClaimsCommand
		{
			get
			{
				return _loadMoreClaimsCommand;
			}
			set
			{
				if (Equals(_loadMoreClaimsCommand, value))
				{
					return;
				}

				_loadMoreClaimsCommand = value;

				RaisePropertyChanged(nameof(LoadMoreClaimsCommand));
			}
		}

		bool _isRefreshing;
		public bool IsRefreshing
		{
			get { return _isRefreshing; }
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
		#endregion

		public ClaimsPageModel(IClaimService claimService)
		{
			_claimService = claimService;

			// LoadItemsCommand passes forceRefresh false, while RefreshCommand forces a refresh
			// and drives IsRefreshing instead of IsLoadingClaims.
			LoadItemsCommand = new Command(() => { LoadItems(false); });
			RefreshCommand = new Command(() => { LoadItems(true, true); });
			// The flag only changes the tracked label: empty state button versus plus button.
			CreateClaimCommand = new Command(async () => { await AddNewClaim(true); });
			DeleteClaimCommand = new Command<Claim>(async (claim) => { await DeleteClaim(claim); });
			ClaimSelectedCommand = new Command<Claim>(async (claim) => { await ClaimSelected(claim); });
			AddCommand = new Command(async () => { await AddNewClaim(false); });
			OpenFilterCommand = new Command(async () => { await OpenFilter(); });

			// Reloads with forceRefresh true whenever a "ClaimSaved" message is published; this
			// class subscribes once per instance and does not unsubscribe.
			MessagingService.Current.Subscribe("ClaimSaved", (service) =>
			{
				LoadItems(true);
			});
		}

		async Task OpenFilter()
		{
			if (!_isOpening)
			{
				_isOpening = true;

				// The current Filter is passed as init data and the edited filter comes back
				// through ReverseInit; the guard is reset only after the push completes.
				await this.PushPageModel<ClaimsFilterPageModel>(Filter, true);

				_isOpening = false;
			}
		}

		async Task ClaimSelected(Claim claim)
		{
			if (claim == null)
			{
				return;
			}

			// Drafts open ClaimWizardEditPageModel and need a connection; sent claims open
			// ReadClaimPageModel even when offline.
			if (claim.IsDraftClaim)
			{
				if (IsConnected)
				{
					_trackerService.TrackEvent("claims", "open draft claim", $"{claim.ClaimId} - {claim.ClaimReasonId}");
					await this.PushPageModel<ClaimWizardEditPageModel>(claim, false);
				}
				else
				{
					await ShowOfflineMessage();
				}
			}
			else
			{
				_trackerService.TrackEvent("claims", "open sent claim", $"{claim.ClaimId} - {claim.ClaimReasonId}");
				await this.PushPageModel<ReadClaimPageModel>(claim, false);
			}
		}

		async Task AddNewClaim(bool fromEmptyView)
		{
			if (IsConnected)
			{
				// The create page is resolved and wrapped in its own navigation page, which is
				// pushed as a new modal navigation stack.
				var uploadClaimModel = FreshMvvm.FreshPageModelResolver.ResolvePageModel<CreateClaimPageModel>();

				var navContainer = new TaltetoNavigationPage(uploadClaimModel, "CreateClaimPageModel");

				_trackerService.TrackEvent("claims", "create claim", fromEmptyView ? "empty state button" : "plus button");
				await CoreMethods.PushNewNavigationServiceModal(navContainer, uploadClaimModel.GetModel(), true);
			}
			else
			{
				await ShowOfflineMessage();
			}
		}

		async Task DeleteClaim(Claim claim)
		{
			try
			{
				if (claim.IsDraftClaim)
				{
					if (IsConnected)
					{
						IsLoadingClaims = true;

						// A null Version is sent as 0. The list is reloaded only when the service
						// reports success; otherwise it is left as it is.
						if (await _claimService.DeleteDraftClaim(claim.ClaimId, claim.Version ?? 0))
						{
							LoadItems(true);
						}
					}
					else
					{
						await ShowOfflineMessage();
					}
				}
				else
				{
					// Only drafts can be deleted; for sent claims an alert is shown instead.
					await _dialogService.ShowAlertAsync(
						GetTranslationForKey("claims.alert.cannotdeletedraftmessage.label"),
						GetTranslationForKey("claims.alert.cannotdeletedrafttitle.label"),
						GetTranslationForKey("generic.alert.ok.button"));
				}
			}
			finally
			{
				// Clears the spinner on every path, including the offline and alert paths, and
				// when the service throws.
				IsLoadingClaims = false;
			}
		}

		/// <summary>
		/// Being async void, callers cannot await it; exceptions are caught and reported below.
		/// With the defaults (true, false) the fetch is forced and shows IsLoadingClaims;
		/// RefreshCommand's (true, true) shows IsRefreshing instead.
		/// </summary>
		async void LoadItems(bool forceRefresh = true, bool refresh = false)
		{
			try
			{
				HasCachedData = true;

				// Offline with a forced refresh shows the offline message and leaves the current
				// list untouched; offline with forceRefresh false still asks the service.
				if (!IsConnected & forceRefresh)
				{
					IsLoadingClaims = false;
					await ShowOfflineMessage();
				}
				else
				{
					IsLoadingClaims = !refresh;
					IsRefreshing = refresh;

					var claims = await _claimService.GetClaims(forceRefresh);
					_allClaims = claims.ToList();
					// Filter receives a separate list copy, so later reassignment of _allClaims
					// does not change Filter.Claims.
					Filter.Claims = _allClaims.ToList();

					if (claims.Any())
					{
						HasCachedData = true;

						Repopulate();
					}
					else
					{
						// An empty result while offline marks the page as having no cached data;
						// Repopulate still runs so previous groups are cleared.
						if (!IsConnected)
						{
							HasCachedData = false;
							RaisePropertyChanged(nameof(HasCachedData));
						}

						Repopulate();
					}
				}
			}
			catch (Exception e)
			{
				_errorReportingService.ReportError(e);
			}
			finally
			{
				// Both indicators are cleared whether the fetch succeeded, failed or was skipped
				// while offline.
				IsLoadingClaims = false;
				IsRefreshing = false;
			}
		}

		/// <summary>
		/// Sorts by the chosen field and direction, then keeps claims whose product key, product
		/// description, claim id text or state key contains the search string, ignoring case. For
		/// example, the search "12" keeps claim id 1234. An unlisted SortField keeps input order,
		/// and a null Filter returns the input unchanged.
		/// </summary>
		IEnumerable<Claim> ApplyFilter(IEnumerable<Claim> claims)
		{
			if (Filter != null)
			{
				switch (Filter.SortField)
				{
					case ClaimsSortOption.ClaimId:
						claims = Filter.SortDirection == SortDirection.Asc ? claims.OrderBy(c => c.ClaimId) : claims.OrderByDescending(c => c.ClaimId);
						break;

					case ClaimsSortOption.Status:
						claims = Filter.SortDirection == SortDirection.Asc ? claims.OrderBy(c => c.StateKey) : claims.OrderByDescending(c => c.StateKey);
						break;

					case ClaimsSortOption.Invoice:
						claims = Filter.SortDirection == SortDirection.Asc ? claims.OrderBy(c => c.CreditOrDebit) : claims.OrderByDescending(c => c.CreditOrDebit);
						break;

					case ClaimsSortOption.Quantity:
						claims = Filter.SortDirection == SortDirection.Asc ? claims.OrderBy(c => c.Quantity) : claims.OrderByDescending(c => c.Quantity);
						break;

					case ClaimsSortOption.ProductName:
						claims = Filter.SortDirection == SortDirection.Asc ? claims.OrderBy(c => c.Product.LongDescr) : claims.OrderByDescending(c => c.Product.LongDescr);
						break;

					case ClaimsSortOption.ClaimReason:
						// Reason may be null; those claims sort as a null description, which the
						// default string comparer places first when ascending.
						claims = Filter.SortDirection == SortDirection.Asc ? claims.OrderBy(c => c.Reason?.LongDescription) : claims.OrderByDescending(c => c.Reason?.LongDescription);
						break;
				}

				if (!string.IsNullOrEmpty(Filter.SearchString))
				{
					// Each string field is checked for empty before lowering; the claim id is
					// always converted to text, so numeric searches can match it.
					claims = claims.Where(x => (!string.IsNullOrEmpty(x.Product.ConsolidatedSuKey) && x.Product.ConsolidatedSuKey.ToLowerInvariant().Contains(Filter.SearchString.ToLowerInvariant())) ||
											   (!string.IsNullOrEmpty(x.Product.LongDescr) && x.Product.LongDescr.ToLowerInvariant().Contains(Filter.SearchString.ToLowerInvariant())) ||
											   x.ClaimId.ToString().ToLowerInvariant().Contains(Filter.SearchString.ToLowerInvariant()) ||
											   (!string.IsNullOrEmpty(x.StateKey) && x.StateKey.ToLowerInvariant().Contains(Filter.SearchString.ToLowerInvariant())));
				}
			}

			return claims;
		}

		/// <summary>
		/// Rebuilds the groups from _allClaims and the current Filter only, with no service call.
		/// </summary>
		void Repopulate()
		{
			IsLoadingClaims = true;

			try
			{
				var claims = ApplyFilter(_allClaims);

				// Drafts and sent claims are split from the same filtered sequence, so each group
				// keeps the chosen sort order within it.
				var draftClaims = new Grouping<string, Claim>(GetTranslationForKey("claims.grouping.draftclaims.label"), claims.Where(x => x.IsDraftClaim));
				var claimsSent = new Grouping<string, Claim>(GetTranslationForKey("claims.grouping.sentclaims.label"), claims.Where(x => !x.IsDraftClaim));

				GroupedItems.ClearHack();

				var itemsToReplace = new List<Grouping<string, Claim>>();

				// Empty groups are left out: with no drafts only the sent group shows, and with no
				// claims at all GroupedItems ends empty and HasData is false.
				if (draftClaims.Count > 0)
				{
					itemsToReplace.Add(draftClaims);
				}

				if (claimsSent.Count > 0)
				{
					itemsToReplace.Add(claimsSent);
				}

				GroupedItems.ReplaceRange(itemsToReplace);

				// GroupedItems is changed in place rather than reassigned, so its setter does not
				// run and HasData must be raised here.
				RaisePropertyChanged(nameof(HasData));
			}
			finally
			{
				IsLoadingClaims = false;
			}
		}

		public override void Init(object initData)
		{
			base.Init(initData);

			// initData is not used; the first load forces a refresh from the service.
			LoadItems();
		}

		public override void ReverseInit(object returnedData)
		{
			base.ReverseInit(returnedData);

			// Only a returned ClaimFilterViewModel replaces the filter; other or null data leaves
			// the list alone. The reload then forces a fetch rather than only repopulating
			// locally.
			if (returnedData != null && returnedData is ClaimFilterViewModel)
			{
				Filter = returnedData as ClaimFilterViewModel;

				LoadItems();
			}
		}

		protected override void ViewIsAppearing(object sender, EventArgs e)
		{
			base.ViewIsAppearing(sender, e);
			// Subscribing here and removing in ViewIsDisappearing means a restored connection
			// reloads the list only while the page is visible.
			ConnectionRestored += ClaimsPageModel_ConnectionRestored;
		}

		protected override void ViewIsDisappearing(object sender, EventArgs e)
		{
			base.ViewIsDisappearing(sender, e);
			ConnectionRestored -= ClaimsPageModel_ConnectionRestored;
		}

		protected void ClaimsPageModel_ConnectionRestored(object sender, EventArgs e)
		{
			LoadItems();
		}
	}
}
