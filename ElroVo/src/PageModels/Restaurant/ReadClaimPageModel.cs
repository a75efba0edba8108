/*
 * Shows one claim and its change log. Init takes a Claim, keeps only its id in _id, and loads the
 * full claim and the change log at the same time. LoadClaim fetches the claim, removes
 * specifications that should not be shown, and sets Claim, Title and TitleBarMode. LoadChangeLog
 * fills ChangeLog, and ShowChangeLog depends on both ChangeLog and IsLoadingChangeLog. While the
 * view is visible, a restored connection reloads the claim.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Talteto.Models.Enums;
using Talteto.Models.Restaurant.Claims;
using Talteto.Models.Shared.BusinessChangelogs;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Services.Restaurant.Interfaces;
using Xamarin.Forms.Internals;

namespace ElroVo.PageModels.Restaurant
{
    public class ReadClaimPageModel : BasePageModel
    {
        private readonly IClaimService _claimService;
        private readonly IBusinessChangeLogService _changeLogService;
        /// <summary>
        /// Set only in Init, and read by both loads and by the title logic.
        /// </summary>
        private int _id;
        private Claim _claim = new Claim();
        private string _title;
        private TitleBarMode _titleBarMode;
        private ObservableCollection<BusinessChangelogItem> _changeLog = new ObservableCollection<BusinessChangelogItem>();
        private bool _isLoadingChangeLog;

        public ReadClaimPageModel(
            IClaimService claimService,
            IBusinessChangeLogService changeLogService)
        {
            _claimService = claimService;
            _changeLogService = changeLogService;
        }

        public Claim Claim
        {
            get => _claim;
            set
            {
                if (Equals(_claim, value)) return;
                _claim = value;
                RaisePropertyChanged();
            }
        }

        public string Title
        {
            get => _title;
            set
            {
                if (String.Equals(_title, value, StringComparison.Ordinal)) return;

                _title = value;
                RaisePropertyChanged();
            }
        }

        public TitleBarMode TitleBarMode
        {
            get => _titleBarMode;
            set
            {
                if (_titleBarMode == value) return;
                _titleBarMode = value;
                RaisePropertyChanged();
            }
        }

        public ObservableCollection<BusinessChangelogItem> ChangeLog
        {
            get => _changeLog;
            set
            {
                if (Equals(_changeLog, value)) return;
                _changeLog = value;
                // ShowChangeLog is computed from this collection, so it is raised by name here.
                // Only replacing the collection does this; adding items to the existing collection
                // does not.
                RaisePropertyChanged("ShowChangeLog");
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// True only when there are entries and no change-log load is running.
        /// </summary>
        public bool ShowChangeLog => ChangeLog.Count > 0 && !IsLoadingChangeLog;

        public bool IsLoadingChangeLog
        {
            get => _isLoadingChangeLog;
            set
            {
                if (_isLoadingChangeLog == value) return;
                _isLoadingChangeLog = value;
                RaisePropertyChanged("ShowChangeLog");
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Because this is async void, Init returns before the loads finish, and their exceptions
        /// are handled only by this catch. If initData is not a Claim, nothing is loaded.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);

            if (initData is Talteto.Models.Restaurant.Claims.Claim claim)
            {
                _id = claim.ClaimId;
                try
                {
                    // The two loads run concurrently. The catch runs if either one fails.
                    await Task.WhenAll(LoadClaim(),LoadChangeLog());
                }
                catch (Exception e)
                {
                    // Reset here because a failed LoadClaim never reaches its own reset at the
                    // end.
                    IsLoading = false;
                    _errorReportingService.ReportError(e);
                    await ShowGenericErrorMessage();
                }
            }
        }

        public async Task LoadClaim()
        {
            IsLoading = true;
            HasCachedData = true;

            var claim = await _claimService.GetClaim(_id, true);
            // A ClaimId of 0 or less means no claim was found. Claim then keeps its previous value
            // and HasCachedData becomes false.
            if (claim.ClaimId > 0)
            {
                // Keys are compared case-insensitively by converting them to upper case. Groups
                // with the QUANTITY or DELIVERY key are never displayed.
                claim.SpecificationGroups.RemoveAll(x =>
                    x.SpecificationGroupKey.ToUpperInvariant() == "QUANTITY" ||
                    x.SpecificationGroupKey.ToUpperInvariant() == "DELIVERY");

                // Empty values are removed first, so the next step can drop any group left with no
                // specifications.
                claim.SpecificationGroups.ForEach(x => { x.ClaimSpecifications.RemoveAll(y => String.IsNullOrEmpty(y.SpecificationValue)); });

                claim.SpecificationGroups.RemoveAll(x => x.ClaimSpecifications.Count == 0);

                // The BBDATE group is dropped only when the product has a non-null, nonzero
                // RemainBbdDays. Only the first BBDATE group is removed.
                if (claim.SpecificationGroups.Any(x => x.SpecificationGroupKey.ToUpperInvariant() == "BBDATE")
                    && claim.Product?.RemainBbdDays != null && claim.Product?.RemainBbdDays != 0)
                {
                    claim.SpecificationGroups.Remove(
                        claim.SpecificationGroups.FirstOrDefault(x =>
                            x.SpecificationGroupKey.ToUpperInvariant() == "BBDATE"));
                }                

                // This runs only when there are two or more ADDPICTURE entries across all groups.
                // Each group then keeps its first ADDPICTURE and loses the rest. For example,
                // group A has two and group B has one: A keeps one and B keeps its one, so three
                // become two.
                if (claim.SpecificationGroups.SelectMany(x => x.ClaimSpecifications).Count(x => x.SpecificationKey.ToUpperInvariant() == "ADDPICTURE") > 1)
                {
                    foreach (var group in claim.SpecificationGroups)
                    {
                        var keep = true;

                        // The extra entries are collected first and removed afterwards, because
                        // removing from a list while iterating over it would throw.
                        var filtered = new List<ClaimSpecification>();

                        foreach (var specification in group.ClaimSpecifications)
                        {
                            if (specification.SpecificationKey.ToUpperInvariant() == "ADDPICTURE" && keep)
                            {
                                keep = false;
                                continue;
                            }

                            if (specification.SpecificationKey.ToUpperInvariant() == "ADDPICTURE")
                            {
                                filtered.Add(specification);
                            }
                        }

                        if (filtered.Count > 0)
                        {
                            foreach (var specification in filtered)
                            {
                                group.ClaimSpecifications.Remove(specification);
                            }
                        }
                    }
                }

                HasCachedData = true;
                Claim = claim;
            }
            else
            {
                HasCachedData = false;
            }

            // With an id from Init, the title is "#" plus the id, for example "#42", with a Close
            // button. The translated titles and Back are used only when _id is 0 or less.
            Title = _id > 0
                ? $"#{_id}"
                : (claim.IsProductClaim
                    ? GetTranslationForKey("readclaim.page.productclaimtitle.label")
                    : GetTranslationForKey("readclaim.page.serviceclaimtitle.label"));
            TitleBarMode = _id > 0 ? TitleBarMode.Close : TitleBarMode.Back;
            IsLoading = false;
        }

        private async Task LoadChangeLog()
        {
            try
            {
                IsLoadingChangeLog = true;
                RaisePropertyChanged("ShowChangeLog");
                var changeLog = await _changeLogService.GetBusinessChangeLog(_id.ToString(), "CUSTCLAIM");
                // After sorting newest first, LastOrDefault returns the oldest entry, and that
                // entry is marked IsFirst.
                changeLog = changeLog.OrderByDescending(x => x.DateGenerated).ToList();
                var last = changeLog.LastOrDefault();
                if (last != null)
                {
                    last.IsFirst = true;
                }
                ChangeLog = new ObservableCollection<BusinessChangelogItem>(changeLog);
            }
            finally
            {
                // The flag is cleared even when the fetch fails. The exception still propagates to
                // Init.
                IsLoadingChangeLog = false;
                RaisePropertyChanged("ShowChangeLog");
            }            
        }

        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            base.ViewIsAppearing(sender, e);
            // The handler is attached on appearing and detached on disappearing. This way only a
            // visible page reloads, and the handler is never attached twice.
            ConnectionRestored += ClaimsPageModel_ConnectionRestored;
        }        

        protected override void ViewIsDisappearing(object sender, EventArgs e)
        {
            base.ViewIsDisappearing(sender, e);
            ConnectionRestored -= ClaimsPageModel_ConnectionRestored;
        }

        protected async void ClaimsPageModel_ConnectionRestored(object sender, EventArgs e)
        {
            try
            {
                // Only the claim is reloaded, not the change log. Errors are reported but no
                // message is shown to the user.
                await LoadClaim();
            }
            catch (Exception ex)
            {
                IsLoading = false;
                _errorReportingService.ReportError(ex);
            }
        }
    }
}
