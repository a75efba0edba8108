/*
 * Shows a claim for a final check before it is sent, and sends it to the claim service. Init takes
 * a ClaimSummaryViewModel, copies its claim and wizard mode, and sets the title and title bar. It
 * also marks the best-before-date specification group as skipped when the product's remaining
 * best-before days are zero or absent. SendCommand runs SendClaim, which saves a new claim or
 * updates any other claim, then alerts, messages and navigates by the returned status. EditCommand
 * goes back one page, and IsSaving stays true while a send is running.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using System.Windows.Input;
using Talteto.Models.Restaurant.Claims;
using ElroVo.PageModels;
using ElroVo.ViewModels;
using Talteto.Shared.Services.Restaurant.Interfaces;
using Talteto.Models.Enums;
using Talteto.Shared.Helpers;
using FormsToolkit;

namespace ElroVo.PageModels.Restaurant
{
    public class ClaimSummaryPageModel : BasePageModel
    {
        private int _id;
        /// <summary>
        /// Starts as an empty claim so bindings have an object before Init runs. It stays empty if
        /// Init gets other data or a mode other than New or Draft.
        /// </summary>
        private Claim _claim = new Claim();
        private readonly IClaimService _claimService;
        private readonly IClaimMasterDataService _claimMasterDataService;

        public Claim Claim
        {
            get { return _claim; }
            set
            {
                // Skips the change notification when the same or an equal claim is set again.
                if (Equals(_claim, value))
                    return;
                _claim = value;
                RaisePropertyChanged("Claim");
            }
        }

        private ClaimWizardMode _wizardMode;
        public ClaimWizardMode WizardMode
        {
            get { return _wizardMode; }
            set
            {
                if (_wizardMode == value)
                    return;
                _wizardMode = value;
                RaisePropertyChanged("WizardMode");
            }
        }

        private string _title;
        public string Title
        {
            get { return _title; }
            set
            {
                // Ordinal comparison means titles differing only in case still count as a change.
                if (string.Equals(_title, value, StringComparison.Ordinal))
                    return;
                _title = value;
                RaisePropertyChanged("Title");
            }
        }

        private TitleBarMode _titleBarMode;
        public TitleBarMode TitleBarMode
        {
            get { return _titleBarMode; }
            set
            {
                if (_titleBarMode == value)
                    return;
                _titleBarMode = value;
                RaisePropertyChanged("TitleBarMode");
            }
        }

        private ICommand _sendCommand;
        public ICommand SendCommand
        {
            get
            {
                return _sendCommand;
            }
            set
            {
                if (Equals(_sendCommand, value))
                    return;
                _sendCommand = value;
                RaisePropertyChanged("SendCommand");
            }
        }

        private ICommand _editCommand;
        public ICommand EditCommand
        {
            get
            {
                return _editCommand;
            }
            set
            {
                if (Equals(_editCommand, value))
                    return;
                _editCommand = value;
                RaisePropertyChanged("EditCommand");
            }
        }

        public ClaimSummaryPageModel(IClaimService claimService, IClaimMasterDataService claimMasterDataService)
        {
            _claimService = claimService;
            _claimMasterDataService = claimMasterDataService;
            // Command takes a plain action, so the async lambda is not awaited by the caller.
            // SendClaim therefore catches and reports its own exceptions.
            SendCommand = new Command(async () => await SendClaim());
            EditCommand = new Command(async () => await EditClaim());
        }

        public override void Init(object initData)
        {
            base.Init(initData);

            // Any other kind of init data leaves every property at its default.
            if (initData is ClaimSummaryViewModel)
            {
                var data = initData as ClaimSummaryViewModel;
                _id = data.Claim.ClaimId;
                WizardMode = data.WizardMode;
                // Only New and Draft copy the claim, set the title and adjust the specification
                // groups. Other modes keep the empty claim and a null title.
                if (WizardMode == ClaimWizardMode.New || WizardMode == ClaimWizardMode.Draft)
                {
                    Claim = data.Claim;
                    // A saved claim shows its number, so ClaimId 42 gives "#42". An unsaved claim
                    // (id 0) gets the product or service title, depending on IsProductClaim.
                    Title = Claim.ClaimId > 0
                                ? $"#{Claim.ClaimId}"
                                : Claim.IsProductClaim
                                ? GetTranslationForKey("claimsummary.page.productclaimtitle.label")
                                : GetTranslationForKey("claimsummary.page.serviceclaimtitle.label");
                    // A claim that already has an id gets the normal bar, and an unsaved one gets
                    // the edit bar.
                    TitleBarMode = Claim.ClaimId > 0 ? TitleBarMode.Normal : TitleBarMode.Edit;


                    // Keys are upper-cased with the invariant culture, so "bbdate" or "BbDate"
                    // also match. Every group's key must be non-null for this check.
                    if (Claim.SpecificationGroups.Any(x => x.SpecificationGroupKey.ToUpperInvariant() == "BBDATE"))
                    {
                        // If remain bbd is 0 or unknown
                        if ((Claim.Product?.RemainBbdDays ?? 0) == 0)
                        {
                            // Cannot be null here, because Any has just found a group with the
                            // same predicate. Only the first matching group is marked as skipped.
                            var bbField = Claim.SpecificationGroups.FirstOrDefault(x => x.SpecificationGroupKey.ToUpperInvariant() == "BBDATE");
                            bbField.Skip = true;
                        }

                    }

                }
            }
        }

        /// <summary>
        /// Leaves the summary by popping this page, without sending or changing the claim.
        /// </summary>
        public async Task EditClaim()
        {
            await PopPageModel();
        }

        public async Task SendClaim()
        {
            try
            {
                // When offline, only the offline message is shown, and IsSaving is never set.
                if (IsConnected)
                {
                    // Set before any await so the UI shows progress. The finally block clears it
                    // on every path, including the early return and exceptions.
                    IsSaving = true;
                    // New claims are created with SaveClaim, and every other mode that reached
                    // here (Draft) goes through UpdateClaim.
                    if (WizardMode == ClaimWizardMode.New)
                    {
                        var status = await _claimService.SaveClaim(Claim, false);
                        if (status.Status == SynchronizationTaskStatus.Success)
                        {
                            _trackerService.TrackEvent("claim form", "send claim", $"{Claim.ClaimId} - {Claim.Reason.ReasonKey}");
                            // ClaimSaved goes out before the modal closes, and ClaimsScrollHack
                            // only after navigation has finished.
                            MessagingService.Current.SendMessage("ClaimSaved");
                            await CoreMethods.PopModalNavigationService();
                            MessagingService.Current.SendMessage("ClaimsScrollHack");
                        }
                        else if (status.Status == SynchronizationTaskStatus.PartialSuccess)
                        {
                            // A partial save is still treated as done. The user is told, and the
                            // modal closes without the ClaimSaved message.
                            await _dialogService.ShowAlertAsync(
                                GetTranslationForKey("claimsummary.alert.partiallysaved.label"),
                                GetTranslationForKey("claimsummary.alert.partiallysavedtitle.label"),
                                GetTranslationForKey("generic.alert.ok.button"));
                            await CoreMethods.PopModalNavigationService();
                            MessagingService.Current.SendMessage("ClaimsScrollHack");
                            // Returning inside try still runs the finally block, so IsSaving is
                            // reset.
                            return;
                        }
                        else
                        {
                            // On failure the page stays open, so the user can press send again.
                            await _dialogService.ShowAlertAsync(
                                GetTranslationForKey("claimsummary.alert.notsavedmessage.label"),
                                GetTranslationForKey("claimsummary.alert.notsavedtitle.label"),
                                GetTranslationForKey("generic.alert.ok.button"));
                        }
                    }
                    else
                    {
                        var status = await _claimService.UpdateClaim(Claim, false);

                        if (status.Status == SynchronizationTaskStatus.Success)
                        {
                            _trackerService.TrackEvent("claims", "send draft claim", $"{Claim.ClaimId} - {Claim.Reason.ReasonKey}");
                            MessagingService.Current.SendMessage("ClaimSaved");
                            // A draft that updates successfully returns to the root page instead
                            // of just closing the modal.
                            await CoreMethods.PopToRoot(true);
                            MessagingService.Current.SendMessage("ClaimsScrollHack");
                        }
                        else if (status.Status == SynchronizationTaskStatus.PartialSuccess)
                        {
                            await _dialogService.ShowAlertAsync(
                                GetTranslationForKey("claimsummary.alert.partiallysaved.label"),
                                GetTranslationForKey("claimsummary.alert.partiallysavedtitle.label"),
                                GetTranslationForKey("generic.alert.ok.button"));
                            // Unlike full success for a draft, partial success only closes the
                            // modal.
                            await CoreMethods.PopModalNavigationService();
                            MessagingService.Current.SendMessage("ClaimsScrollHack");

                        }
                        else
                        {
                            await _dialogService.ShowAlertAsync(
                                GetTranslationForKey("claimsummary.alert.notsavedmessage.label"),
                                GetTranslationForKey("claimsummary.alert.notsavedtitle.label"),
                                GetTranslationForKey("generic.alert.ok.button"));
                        }
                    }
                }
                else
                {
                    await ShowOfflineMessage();
                }
            }

            catch (Exception ex)
            {
                // The exception is reported and swallowed, so the user sees no alert for it and
                // stays on the page.
                _errorReportingService.ReportError(ex);
            }

            finally
            {
                IsSaving = false;
            }
        }

    }
}
