/*
 * Edits an existing claim through a step-by-step wizard. Init reloads the claim by id, fetches the
 * user's profile and the emergency number, then LoadSpecificationGroups turns the claim's
 * specification groups into field groups with validation rules and marks some groups to be
 * skipped. Next and back commands go through MoveToStep and the CurrentPosition setter, and moving
 * forward only succeeds once the current group validates. Switch changes update which guest groups
 * are skipped, and picture commands keep Claim.Images, ClaimImageList and the ADDPICTURE field in
 * step. Save draft, review and delete each need a connection; save and review first copy the field
 * values back into the claim with PrepareClaimForSaving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using FormsToolkit;
using FreshMvvm;
using ElroVo.Mappings;
using ElroVo.ViewModels;
using ElroVo.ViewModels.Claims;
using MvvmHelpers;
using Talteto.Models.Enums;
using Talteto.Models.Restaurant.Claims;
using Talteto.Models.Shared.Profile;
using Talteto.Shared.Extensions;
using Talteto.Shared.Helpers;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Services.Restaurant.Interfaces;
using Xamarin.Essentials;
using Xamarin.Forms;
using Command = Xamarin.Forms.Command;

namespace ElroVo.PageModels.Restaurant
{
    public class ClaimWizardEditPageModel : BasePageModel
    {
        private readonly IClaimMasterDataService _claimMasterDataService;
        private readonly IClaimService _claimService;
        private readonly ILookupService _lookupService;
        private readonly IProfileService _profileService;
        /// <summary>
        /// Group keys on which ShowSecondaryOptions returns false. They are written in upper case
        /// because each group key is upper-cased before the lookup.
        /// </summary>
        private List<string> _groupsWithoutSaveDraft = new List<string> { "DELIVERY", "GUESTINVOLVED", "DATAOFGUEST", "GUESTDATA", "GUESTEMERGENCY"};
        /// <summary>
        /// Profile of the signed-in user, loaded in Init. LoadSpecificationGroups reads it to fill
        /// empty email, contact phone and contact name fields, so it must be loaded before the
        /// groups are built.
        /// </summary>
        private ProfileData _currentUserData;
        /// <summary>
        /// Index into ClaimFieldGroups of the group now shown. Only the CurrentPosition setter
        /// changes it, and that setter keeps it between 0 and Count - 1.
        /// </summary>
        private int _currentPosition;
        private Claim _claim;
        private bool _isHeadsUpMessageVisible;
        private string _title;
        private string _emergencyNumber;
        private Overlay _imageOverlay;
        private Overlay _draftOverlay;
        private ICommand _callCommand;
        private ICommand _addPictureCommand;
        private ICommand _choosePictureCommand;
        private ICommand _takePictureCommand;
        private ICommand _removePictureCommand;
        private ICommand _wizardBackCommand;
        private ICommand _wizardNextCommand;
        private ICommand _saveDraftCommand;
        private ICommand _deleteDraftCommand;
        private ICommand _reviewCommand;
        private ICommand _dismissHeadsUpMessageCommand;
        private ICommand _switchValueChangedCommand;
        /// <summary>
        /// Unit-of-measure options as key and label pairs. Nothing in this class fills them.
        /// </summary>
        private ObservableRangeCollection<KeyValuePair<string, string>> _uomTypes = new ObservableRangeCollection<KeyValuePair<string, string>>();
        private ObservableRangeCollection<ClaimFieldGroup> _claimFieldGroups = new ObservableRangeCollection<ClaimFieldGroup>();
        private ObservableRangeCollection<ClaimImage> _claimImageList = new ObservableRangeCollection<ClaimImage>();

        public Claim Claim 
        { 
            get => _claim; 
            set
            {
                // Equals compares the old and new claim, so assigning the same claim again raises
                // no change notification.
                if (Equals(_claim, value))
                {
                    return;
                }

                _claim = value;
                RaisePropertyChanged();
            }
        }

        public bool IsHeadsUpMessageVisible 
        { 
            get => _isHeadsUpMessageVisible; 
            set
            {
                if (_isHeadsUpMessageVisible == value)
                {
                    return;
                }

                _isHeadsUpMessageVisible = value;
                RaisePropertyChanged();
            }
        }

        public string Title 
        { 
            get => _title; 
            set
            {
                if (string.Equals(_title, value, StringComparison.Ordinal))
                {
                    return;
                }

                _title = value;
                RaisePropertyChanged();
            }
        }

        public string EmergencyNumber 
        { 
            get => _emergencyNumber; 
            set
            {
                if (string.Equals(_emergencyNumber, value, StringComparison.Ordinal))
                {
                    return;
                }

                _emergencyNumber = value;
                RaisePropertyChanged();
            }
        }

        protected Overlay ImageOverlay 
        { 
            get => _imageOverlay; 
            set
            {
                if (Equals(_imageOverlay, value))
                {
                    return;
                }

                _imageOverlay = value;
                RaisePropertyChanged();
            }
        }

        protected Overlay DraftOverlay 
        { 
            get => _draftOverlay; 
            set
            {
                if (Equals(_draftOverlay, value))
                {
                    return;
                }

                _draftOverlay = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Recomputed on each read, so the CurrentPosition setter raises a change notification for
        /// it by name.
        /// </summary>
        public bool IsFirstStep => CurrentPosition == 0;
        
        /// <summary>
        /// With no groups this compares against -1 and is false at position 0.
        /// </summary>
        public bool IsLastStep => CurrentPosition == ClaimFieldGroups.Count - 1;
        
        public bool ShowSecondaryOptions
        {
            get
            {
                // The bounds check stops an index error before groups are loaded. With an empty
                // list, 0 <= -1 is false, so the options stay hidden.
                if (_currentPosition <= ClaimFieldGroups.Count - 1)
                {
                    // For example, a group key of "guestData" becomes "GUESTDATA", matches the
                    // list, and the draft options are hidden on that step.
                    return !_groupsWithoutSaveDraft.Contains(ClaimFieldGroups[_currentPosition].GroupKey.ToUpper());
                }
                return false;
            }
        }

        public int CurrentPosition
        {
            get => _currentPosition;
            set
            {
                if (_currentPosition == value) return;

                // Values outside the group range are ignored without any notice. MoveToStep relies
                // on this: a FindIndex result of -1 or a step past the last group leaves the
                // position unchanged.
                if (value >= 0 && value <= ClaimFieldGroups.Count - 1)
                {
                    // Moving forward first validates the group being left, because
                    // _currentPosition still holds the old index here. For example, going from 2
                    // to 3 runs the rules of group 2, and the step only happens if they pass.
                    if (value > _currentPosition && ValidateCurrentGroup())
                    {
                        _currentPosition = value;
                        RaisePropertyChanged();
                    }
                    else if (value <= _currentPosition)
                    {
                        _currentPosition = value;
                        RaisePropertyChanged();
                    }

                    // These are raised even when a forward move was refused, so the bound step
                    // state is refreshed either way.
                    RaisePropertyChanged(nameof(IsFirstStep));
                    RaisePropertyChanged(nameof(IsLastStep));
                    RaisePropertyChanged(nameof(ShowSecondaryOptions));
                }
            }
        }

        public ICommand CallCommand
        {
            get => _callCommand;
            set
            {
                if (Equals(_callCommand, value))
                {
                    return;
                }

                _callCommand = value;
                RaisePropertyChanged();
            }
        }

        public ICommand AddPictureCommand
        {
            get => _addPictureCommand;
            set
            {
                if (Equals(_addPictureCommand, value))
                {
                    return;
                }

                _addPictureCommand = value;
                RaisePropertyChanged();
            }
        }

        public ICommand ChoosePictureCommand 
        { 
            get => _choosePictureCommand; 
            set
            {
                if (Equals(_choosePictureCommand, value))
                {
                    return;
                }

                _choosePictureCommand = value;
                RaisePropertyChanged();
            }
        }

        public ICommand TakePictureCommand 
        { 
            get => _takePictureCommand; 
            set
            {
                if (Equals(_takePictureCommand, value))
                {
                    return;
                }

                _takePictureCommand = value;
                RaisePropertyChanged();
            }
        }

        public ICommand RemovePictureCommand 
        { 
            get => _removePictureCommand; 
            set
            {
                if (Equals(_removePictureCommand, value))
                {
                    return;
                }

                _removePictureCommand = value;
                RaisePropertyChanged();
            }
        }

        public ICommand WizardBackCommand
        {
            get => _wizardBackCommand;
            set
            {
                if (Equals(_wizardBackCommand, value))
                {
                    return;
                }

                _wizardBackCommand = value;
                RaisePropertyChanged();
            }
        }

        public ICommand WizardNextCommand 
        { 
            get => _wizardNextCommand; 
            set
            {
                if (Equals(_wizardNextCommand, value))
                {
                    return;
                }

                _wizardNextCommand = value;
                RaisePropertyChanged();
            }
        }

        public ICommand SaveDraftCommand 
        { 
            get => _saveDraftCommand; 
            set
            {
                if (Equals(_saveDraftCommand, value))
                {
                    return;
                }

                _saveDraftCommand = value;
                RaisePropertyChanged();
            }
        }

        public ICommand DeleteDraftCommand 
        { 
            get => _deleteDraftCommand; 
            set
            {
                if (Equals(_deleteDraftCommand, value))
                {
                    return;
                }

                _deleteDraftCommand = value;
                RaisePropertyChanged();
            }
        }

        public ICommand ReviewCommand 
        { 
            get => _reviewCommand; 
            set
            {
                if (Equals(_reviewCommand, value))
                {
                    return;
                }

                _reviewCommand = value;
                RaisePropertyChanged();
            }
        }

        public ICommand DismissHeadsUpMessageCommand
        {
            get => _dismissHeadsUpMessageCommand;
            set
            {
                if (Equals(_dismissHeadsUpMessageCommand, value))
                {
                    return;
                }

                _dismissHeadsUpMessageCommand = value;
                RaisePropertyChanged();
            }
        }

        public ICommand SwitchValueChangedCommand
        {
            get => _switchValueChangedCommand;
            set
            {
                if (Equals(_switchValueChangedCommand, value))
                {
                    return;
                }

                _switchValueChangedCommand = value;
                RaisePropertyChanged();
            }
        }

        public ObservableRangeCollection<KeyValuePair<string, string>> UomTypes
        {
            get => _uomTypes;
            set
            {
                if (Equals(_uomTypes, value))
                {
                    return;
                }

                _uomTypes = value;
                RaisePropertyChanged();
            }
        }

        public ObservableRangeCollection<ClaimFieldGroup> ClaimFieldGroups 
        { 
            get => _claimFieldGroups; 
            set
            {
                if (Equals(_claimFieldGroups, value))
                {
                    return;
                }

                _claimFieldGroups = value;
                // IsLastStep and ShowSecondaryOptions both depend on the group count, so replacing
                // the collection must refresh them as well.
                RaisePropertyChanged(nameof(IsLastStep));
                RaisePropertyChanged(nameof(ShowSecondaryOptions));
                RaisePropertyChanged();
            }
        }

        public ObservableRangeCollection<ClaimImage> ClaimImageList
        {
            get => _claimImageList;
            set
            {
                if (Equals(_claimImageList, value))
                {
                    return;
                }

                _claimImageList = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The services are injected by the container. Every command is created here, once, before
        /// Init runs.
        /// </summary>
        public ClaimWizardEditPageModel(IClaimMasterDataService claimMasterDataService, IClaimService claimService, ILookupService lookupService, IProfileService profileService)
        {
            _claimService = claimService;
            _claimMasterDataService = claimMasterDataService;
            _lookupService = lookupService;
            _profileService = profileService;

            CallCommand = new Command(PlaceCall);
            AddPictureCommand = new Command(async (x) => await AddPicture());
            RemovePictureCommand = new Command<ClaimImage>(RemovePicture);
            // SecondaryCommand belongs to the base page model. Here it opens the draft actions
            // overlay, which offers save and delete.
            SecondaryCommand = new Command(() => ShowDraftOverlay());
            SwitchValueChangedCommand = new Command(SwitchValueChanged);
            ReviewCommand = new Command(async (x) => await Review());
            SaveDraftCommand = new Command(async (x) => await SaveDraft());
            DeleteDraftCommand = new Command(async (x) => await DeleteClaim());
            ChoosePictureCommand = new Command(async (x) => await Pickture());
            TakePictureCommand = new Command(async (x) => await TakePicture());
            DismissHeadsUpMessageCommand = new Command(DismissHeadsUpMessage);
            // Both wizard commands share MoveToStep, which handles skipped groups. The boolean
            // picks the direction.
            WizardBackCommand = new Command(() => MoveToStep(false));
            WizardNextCommand = new Command(() => MoveToStep(true));
        }

        /// <summary>
        /// Init is async void, so callers cannot await it. Any exception is caught here and
        /// reported, and the finally block always clears the loading indicator.
        /// </summary>
        public override async void Init(object initData)
        {
            try
            {
                base.Init(initData);
                IsLoading = true;
                IsLoadingText = GetTranslationForKey("claimwizard.info.preparingclaim.label");

                if (initData != null)
                {
                    // Only a Claim parameter starts loading. Any other init data leaves the wizard
                    // empty and just clears the loading state.
                    if (initData is Claim)
                    {
                        var receivedClaim = initData as Claim;
                        // Only the claim id is taken from the parameter. The full claim is fetched
                        // again from the claim service, and the fetched object replaces it as the
                        // claim being edited.
                        Claim = await _claimService.GetClaim(receivedClaim.ClaimId, true);
                        // The list copies the claim's images. Picture commands later rebuild it
                        // from Claim.Images after each change.
                        ClaimImageList = new ObservableRangeCollection<ClaimImage>(Claim.Images);
                        
                        // The message shows when the reason's credit-or-debit value is DEBIT in
                        // any casing. With no reason the null-conditional comparison is false, so
                        // it stays hidden.
                        IsHeadsUpMessageVisible = Claim.Reason?.CreditOrDebit.ToUpperInvariant() == "DEBIT";
                        Title = Claim.IsProductClaim ? GetTranslationForKey("claimwizard.page.productclaimtitle.label") : GetTranslationForKey("claimwizard.page.serviceclaimtitle.label");

                        // Profile and emergency number are awaited before the groups are built,
                        // since LoadSpecificationGroups reads _currentUserData to prefill contact
                        // fields.
                        await GetProfileInfo();
                        await SetEmergencyNumber();
                        LoadSpecificationGroups();
                    }
                }
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
            }
            finally
            {
                IsLoading = false;
            }
        }

        private async Task DeleteClaim()
        {
            try
            {
                // The draft overlay is closed first so the saving indicator and any alert are not
                // hidden behind it.
                IsOverlayVisible = false;

                if (IsConnected)
                {
                    IsSaving = true;
                    IsSavingText = GetTranslationForKey("claimwizard.info.deletingclaim.label");

                    // The claim version goes along with the id. A null version is sent as 0
                    // through GetValueOrDefault.
                    if (await _claimService.DeleteDraftClaim(Claim.ClaimId, Claim.Version.GetValueOrDefault()))
                    {
                        // On success a ClaimSaved message goes out through MessagingService before
                        // the page is popped. The finally block still clears IsSaving after this
                        // early return.
                        MessagingService.Current.SendMessage("ClaimSaved");
                        await PopPageModel(null, false);
                        return;
                    }

                    // A refused delete keeps the user in the wizard and only shows an alert.
                    await _dialogService.ShowAlertAsync(GetTranslationForKey("claims.alert.cannotdeletedraftmessage.label"),
                        GetTranslationForKey("claims.alert.cannotdeletedrafttitle.label"), GetTranslationForKey("generic.alert.ok.button"));
                }
                else
                {
                    await ShowOfflineMessage();
                }
            }
            finally
            {
                IsSaving = false;
            }
        }

        private async Task SaveDraft()
        {
            try
            {
                IsOverlayVisible = false;

                if (IsConnected)
                {
                    IsSaving = true;
                    IsSavingText = GetTranslationForKey("claimwizard.info.validatingclaim.label");

                    // Drafts check only fields flagged IsError. Required fields only set
                    // IsWarning, so a draft can be saved with them still empty.
                    if (ValidateErrorsOnly())
                    {
                        // The specification groups must be rebuilt from the edited fields before
                        // UpdateClaim, or the service would receive the values as they were when
                        // loaded.
                        PrepareClaimForSaving();

                        // The boolean passed with the claim is the same flag used for draft
                        // handling in DeleteDraftClaim; the outcome is read from the returned
                        // status.
                        var result = await _claimService.UpdateClaim(Claim, true);

                        if (result.Status == SynchronizationTaskStatus.Succeeded)
                        {
                            _trackerService.TrackEvent("claim form", "save draft", CurrentPosition.ToString());
                            MessagingService.Current.SendMessage("ClaimSaved");
                            await PopPageModel(null, false);
                            // This second message is sent only after the pop has finished.
                            MessagingService.Current.SendMessage("ClaimsScrollHack");
                            return;
                        }

                        // Any status other than Succeeded ends here with an alert, and the wizard
                        // stays open.
                        await _dialogService.ShowAlertAsync(GetTranslationForKey("claimwizard.alert.notsavedmessage.label"), GetTranslationForKey("claimwizard.alert.notsavedtitle.label"), GetTranslationForKey("generic.alert.ok.button"));
                        return;
                    }

                    // Reached when a field flagged IsError fails validation. Each failing field
                    // has already been validated and can show its own message.
                    await _dialogService.ShowAlertAsync(GetTranslationForKey("claimwizard.alert.fieldsrequired.label"), GetTranslationForKey("claimwizard.alert.notsavedtitle.label"), GetTranslationForKey("generic.alert.ok.button"));
                    return;
                }

                await ShowOfflineMessage();
            }
            finally
            {
                IsSaving = false;
            }
        }

        private async Task Review()
        {
            try
            {
                if (IsConnected)
                {
                    IsSaving = true;
                    IsSavingText = GetTranslationForKey("claimwizard.info.validatingclaim.label");

                    // Review validates only the current group, which on the last step is the final
                    // group. If it fails, the method returns without an alert and the field
                    // messages are left to explain.
                    if (ValidateCurrentGroup())
                    {
                        PrepareClaimForSaving();

                        // The summary page gets the same Claim object, already prepared, and is
                        // told it is editing an existing claim rather than creating one.
                        var viewModel = new ClaimSummaryViewModel
                        {
                            Claim = Claim,
                            WizardMode = ClaimWizardMode.Edit
                        };
                        await this.PushPageModel<ClaimSummaryPageModel>(viewModel);
                        return;
                    }
                }
                else
                {
                    await ShowOfflineMessage();
                }
            }
            finally
            {
                IsSaving = false;
            }
        }

        private void PrepareClaimForSaving()
        {
            // The claim's specification groups are replaced with a fresh list built only from
            // ClaimFieldGroups. Groups and fields left out during loading, such as the QUANTITY
            // and DELIVERY groups, are not in the rebuilt list.
            Claim.SpecificationGroups = new List<ClaimSpecificationGroup>();

            foreach (var claimFieldGroup in ClaimFieldGroups)
            {
                var specificationGroup = claimFieldGroup.ToClaimSpecificationGroup();

                foreach (var claimField in claimFieldGroup.ClaimFields)
                {
                    var specification = claimField.ToClaimSpecification();

                    // Every value is stored as a string, with null kept as null. Booleans become
                    // "True" or "False" through ToString.
                    var value = claimField.Value?.ToString();

                    // Date fields are parsed back from their string form and written as four-digit
                    // year, month and day. A value that does not parse keeps its original string.
                    if (claimField.DataType.ToUpperInvariant() == "DATE" && value != null && DateTime.TryParse(value, out DateTime parsedDate))
                    {
                        value = parsedDate.ToString("yyyy-MM-dd");
                    }

                    if(claimField.Key.ToUpperInvariant() == "QUANTITY" && value != null)
                    {
                        // The quantity is also copied onto the claim itself. Convert.ToDecimal
                        // uses the current culture, so "12.5" becomes 12.5 where the dot is the
                        // decimal separator.
                        Claim.Quantity = Convert.ToDecimal(value);
                    }

                    if (claimField.Key.ToUpperInvariant() == "UOM")
                    {
                        // The unit key is copied onto the claim even when the value is null, which
                        // clears it.
                        Claim.UomKey = value;
                    }

                    // When the claim carries a delivery, the stored value becomes the delivery
                    // line id, and the delivery key and date are copied onto the claim.
                    if (claimField.Key.ToUpperInvariant() == "DELIVERY" && Claim.Delivery != null)
                    {
                        value = Claim.Delivery.DeliveryLineId;
                        Claim.DeliveryKey = Claim.Delivery.DeliveryKey;
                        Claim.DeliveryDate = Claim.Delivery.DeliveryDate.Value;
                    }

                    specification.SpecificationValue = value;
                    specificationGroup.ClaimSpecifications.Add(specification);
                }

                Claim.SpecificationGroups.Add(specificationGroup);
            }
        }

        private void MoveToStep(bool forward)
        {
            // if any group should be skipped, find the next group to be shown
            if (ClaimFieldGroups.Any(x => x.Skip))
            {
                // FindIndex searches from the next index for the first group not marked Skip. For
                // groups A, B (skip) and C at position 0, the search starts at 1 and returns 2, so
                // B is jumped over. With no later visible group it returns -1, and the setter
                // ignores that.
                var forwardPosition = ClaimFieldGroups.ToList().FindIndex(CurrentPosition + 1, x => !x.Skip);
                // The groups before the current one are reversed and searched for the nearest
                // visible group. At position 2 with A, B (skip) and C, the reversed list is B, A,
                // FindIndex gives 1, and 2 - (1 + 1) = 0 lands on A. With none found, FindIndex is
                // -1, the result is the current position, and nothing moves.
                var backwardPosition = CurrentPosition - (ClaimFieldGroups.Take(CurrentPosition).Reverse().ToList()
                    .FindIndex(x => !x.Skip) + 1);

                if (forward)
                {
                    // A forward move can still be refused by the setter's validation. The tracked
                    // index is then the unchanged position.
                    CurrentPosition = forwardPosition;
                    _trackerService.TrackEvent("claim form", "go to next page in wizard", CurrentPosition.ToString());
                }
                else
                {
                    CurrentPosition = backwardPosition;
                    _trackerService.TrackEvent("claim form", "go to previous page in wizard", CurrentPosition.ToString());
                }
            }
            else
            {
                if (forward)
                {
                    // With no skipped groups the wizard steps by one. At the last group the setter
                    // rejects the new index, so the position stays put.
                    CurrentPosition += 1;
                    _trackerService.TrackEvent("claim form", "go to next page in wizard", CurrentPosition.ToString());
                }
                else
                {
                    CurrentPosition -= 1;
                    _trackerService.TrackEvent("claim form", "go to previous page in wizard", CurrentPosition.ToString());
                }
                _trackerService.TrackEvent("claim form", "save draft", CurrentPosition.ToString());
            }
        }

        private void LoadSpecificationGroups()
        {
            // Built into a plain list and assigned to ClaimFieldGroups once at the end, so change
            // notifications fire only a single time.
            var fieldGroups = new List<ClaimFieldGroup>();
            // The counter counts only kept groups, so each Index equals that group's position in
            // ClaimFieldGroups even after groups are dropped.
            var counter = 0;
            // These flags carry across groups. The GUESTINVOLVED and DATAOFGUEST switches must
            // come in the same group as, or an earlier group than, the groups they control,
            // because each group's Skip is set when that group finishes.
            var dataOfGuest = false;
            var guestData = false;

            foreach (var group in Claim.SpecificationGroups)
            {
                var viewModel = group.ToClaimFieldGroup();
                viewModel.Index = counter;

                foreach (var specification in group.ClaimSpecifications)
                {
                    var claimField = specification.ToClaimField();

                    // Validation rules are attached before the data-type filter, so skipped fields
                    // also get rules even though they are never shown.
                    SetupValidation(claimField);

                    // Unit, delivery and quantity fields are left out of the wizard, and so are
                    // not in the groups rebuilt for saving.
                    if (claimField.DataType.ToUpperInvariant() == "UOM" || claimField.DataType.ToUpperInvariant() == "DELIVERY" || claimField.DataType.ToUpperInvariant() == "QUANTITY")
                    {
                        continue;
                    }

                    switch (claimField.DataType.ToUpperInvariant())
                    {
                        // Switch-style fields become booleans. A value that cannot be converted is
                        // reported, and the field keeps whatever value ToClaimField gave it.
                        case "SWITCH":
                        case "GUESTCALL":
                            try
                            {
                                (claimField as ClaimField).Value = Convert.ToBoolean(specification.SpecificationValue);
                            }
                            catch (Exception ex)
                            {
                                _errorReportingService.ReportError(ex);
                            }
                            break;
                        // Date values are converted to a nullable DateTime, so a missing date
                        // stays null rather than becoming a default date.
                        case "DATE":
                            (claimField as ClaimField).Value = specification.SpecificationValue?.ToNullable<DateTime>();
                            break;
                        default:
                            (claimField as ClaimField).Value = specification.SpecificationValue?.ToString();
                            break;
                    }

                    if (claimField.Key.ToUpperInvariant() == "GUESTINVOLVED")
                    {
                        // Value here is the boolean set just above. Guest involvement decides
                        // whether the guest details and guest emergency groups are shown.
                        dataOfGuest = (bool)claimField.Value;
                    }

                    if (claimField.Key.ToUpperInvariant() == "DATAOFGUEST")
                    {
                        // This flag decides whether the GUESTDATA group is shown.
                        guestData = (bool)claimField.Value;
                    }

                    // Empty contact fields are filled from the profile loaded in Init. A value
                    // already on the claim is kept.
                    if (claimField.DataType.ToUpperInvariant() == "EMAIL" && string.IsNullOrEmpty((string)(claimField as ClaimField).Value))
                    {
                        (claimField as ClaimField).Value = _currentUserData.Email;
                    }

                    if (claimField.Key.ToUpperInvariant() == "CONTACTPHONE" && string.IsNullOrEmpty((string)(claimField as ClaimField).Value))
                    {
                        (claimField as ClaimField).Value = _currentUserData.PhoneNumber;
                    }

                    if (claimField.Key.ToUpperInvariant() == "CONTACTNAME" && string.IsNullOrEmpty((string)(claimField as ClaimField).Value))
                    {
                        (claimField as ClaimField).Value = _currentUserData.FullName;
                    }

                    // When the product has no remaining best-before days, or the count is null,
                    // the field gets a fixed placeholder date and its group is skipped further
                    // down.
                    if (claimField.Key.ToUpperInvariant() == "BBDATE")
                    {
                        if (Claim.Product.RemainBbdDays.GetValueOrDefault() == 0)
                        {
                            (claimField as ClaimField).Value = new DateTime(2099, 1, 1);
                        }
                    }

                    viewModel.ClaimFields.Add(claimField);
                }

                // Both guest groups follow the GUESTINVOLVED switch read so far; a group seen
                // before that switch keeps dataOfGuest as false and is skipped.
                if (viewModel.GroupKey.ToUpperInvariant() == "DATAOFGUEST" || viewModel.GroupKey.ToUpperInvariant() == "GUESTEMERGENCY")
                {
                    viewModel.Skip = !dataOfGuest;
                }

                if (viewModel.GroupKey.ToUpperInvariant() == "GUESTDATA")
                {
                    viewModel.Skip = !guestData;
                }

                if (Claim.Product.RemainBbdDays.GetValueOrDefault() == 0 && viewModel.GroupKey.ToUpperInvariant() == "BBDATE")
                {
                    viewModel.Skip = true;
                }

                // Quantity and delivery groups are dropped from the wizard completely and do not
                // advance the counter.
                if (viewModel.GroupKey.ToUpperInvariant() != "QUANTITY" &&  viewModel.GroupKey.ToUpperInvariant() != "DELIVERY")
                {
                    fieldGroups.Add(viewModel);
                    counter++;
                }

            }

            ClaimFieldGroups = new ObservableRangeCollection<ClaimFieldGroup>(fieldGroups);
        }

        /// <summary>
        /// Adds rules according to the field's flags, data type and key. Rules are added to the
        /// field's existing Validations list, so running this twice on the same field would add
        /// them twice.
        /// </summary>
        private void SetupValidation(IClaimField field)
        {
            if (field.IsRequired)
            {
                // Required fields are marked as warnings, not errors. ValidateErrorsOnly therefore
                // skips them, while group validation and ValidateErrorsAndWarnings still check
                // them.
                field.IsWarning = true;
                field.Validations.Add(new Validations.Rules.IsNotNullOrEmptyRule
                {
                    ValidationMessage = GetFormattedTranslationForKey("claimwizard.validation.requiredfield.label", field.Description)
                });
            }

            if (field.DataType.ToUpperInvariant() == "EMAIL")
            {
                field.Validations.Add(new Validations.Rules.IsEmailRule
                {
                    ValidationMessage = GetTranslationForKey("claimwizard.validation.validemail.label")
                });
            }

            if (field.Key.ToUpperInvariant() == "CONTACTPHONE")
            {
                // The phone number service is resolved from the FreshIOC container each time a
                // contact phone field is set up, not injected through the constructor.
                field.Validations.Add(new Validations.Rules.IsPhoneNumberRule(FreshIOC.Container.Resolve<IPhoneNumberService>())
                {
                    ValidationMessage = GetTranslationForKey("claimwizard.validation.validphonenumber.label")
                });
            }

            if (field.Key.ToUpperInvariant() == "PRODUCTIONDATE")
            {
                // Production dates are checked to fall before today.
                field.Validations.Add(new Validations.Rules.IsBeforeTodayRule
                {
                    ValidationMessage = GetTranslationForKey("claimwizard.validation.proddatebeforetoday.label"),
                });
            }
        }

        /// <summary>
        /// Runs on every switch toggle. Other switches fall through both key checks and change
        /// nothing.
        /// </summary>
        private void SwitchValueChanged(object obj)
        {
            if (obj is IClaimField field)
            {
                if (field.Key.ToUpperInvariant() == "GUESTINVOLVED")
                {
                    // Each lookup is by key and returns null if no group or field matches. Groups
                    // dropped during loading are not found.
                    var dataOfGuest = GetGroupByKey("DATAOFGUEST");
                    var guestEmergency = GetGroupByKey("GUESTEMERGENCY");
                    var guestData = GetGroupByKey("GUESTDATA");
                    var guestEmergencyField = GetFieldByKey("GUESTEMERGENCY");

                    if (dataOfGuest != null)
                    {
                        dataOfGuest.Skip = !(bool)(field.Value);
                    }

                    if (guestEmergency != null)
                    {
                        guestEmergency.Skip = !(bool)(field.Value);
                    }

                    // Turning guest involvement off forces the guest data group to be skipped.
                    // Turning it on does not unskip it; that is left to the DATAOFGUEST switch.
                    if(guestData != null && (bool)(field.Value) == false)
                    {
                        guestData.Skip = true;
                    }

                    if(guestEmergencyField != null)
                    {
                        // The emergency field's rules are rebuilt from scratch on every toggle, so
                        // repeated toggles do not pile up rules.
                        guestEmergencyField.IsError = false;
                        guestEmergencyField.Validations.Clear();

                        if ((bool)(field.Value) == true)
                        {
                            // When a guest is involved the field is flagged IsError with a
                            // must-be-true rule, so ValidateErrorsOnly and therefore save draft
                            // will require it to be acknowledged.
                            guestEmergencyField.IsError = true;
                            guestEmergencyField.Validations.Add(
                                new Validations.Rules.MustBeTrueRule
                                {
                                    ValidationMessage = GetTranslationForKey("claimwizard.validation.acknowledgereachout.label")
                                });
                        }
                    }
                }

                if (field.Key.ToUpperInvariant() == "DATAOFGUEST")
                {
                    var guestData = GetGroupByKey("GUESTDATA");

                    if (guestData != null)
                    {
                        // The guest data group is shown exactly when this switch is on.
                        guestData.Skip = !(bool)(field.Value);
                    }
                }
            }
        }

        private async Task GetProfileInfo()
        {
            // The boolean argument is passed to the profile service as given; the returned profile
            // is kept for filling contact fields.
            _currentUserData = await _profileService.GetProfileInfo(true);
        }

        private void DismissHeadsUpMessage()
        {
            IsHeadsUpMessageVisible = false;
        }

        private async Task SetEmergencyNumber()
        {
            // The number is read from the lookup service under the commonCustInfo group and
            // EMERGENCYCALLNUMBER key, with an empty string passed as the second argument.
            EmergencyNumber = await _lookupService.GetValueForKey("commonCustInfo", string.Empty, "EMERGENCYCALLNUMBER");
        }

        private void PlaceCall()
        {
            try
            {
                // An empty or null number does nothing, so no dialer opens and nothing is
                // reported.
                if (!string.IsNullOrEmpty(EmergencyNumber))
                {
                    PhoneDialer.Open(EmergencyNumber);
                }
            }
            catch (ArgumentNullException anEx)
            {
                // Number was null or white space
                _errorReportingService.ReportError(anEx);
            }
            catch (FeatureNotSupportedException ex)
            {
                // Phone Dialer is not supported on this device.
                _errorReportingService.ReportError(ex);
            }
            catch (Exception ex)
            {
                // Other error has occurred.
                _errorReportingService.ReportError(ex);
            }
        }

        // validate all fields of current grouping
        public bool ValidateCurrentGroup()
        {
            // Checks the index is in range: with 3 groups, positions 0 to 2 pass. With no groups
            // it returns false, which blocks forward moves and review.
            if (ClaimFieldGroups.Count >= CurrentPosition + 1)
            {
                return ClaimFieldGroups[CurrentPosition].Validate();
            }

            return false;
        }

        // validate all errors 
        public bool ValidateErrorsOnly()
        {
            var fields = new List<IClaimField>();

            for (var i = 0; i < ClaimFieldGroups.Count; i++)
            {
                fields.AddRange(ClaimFieldGroups[i].ClaimFields);
            }

            // ToList runs Validate on every flagged field before TrueForAll reads the results, so
            // all failing fields show their messages, not only the first. With no flagged fields
            // the result is true.
            var value = fields.Where(x => x.IsError).Select(field => field.Validate(true)).ToList().TrueForAll(isValid => isValid);

            return value;
        }

        //validate all errors and warnings
        public bool ValidateErrorsAndWarnings()
        {
            var fields = new List<IClaimField>();

            for (var i = 0; i < ClaimFieldGroups.Count; i++)
            {
                fields.AddRange(ClaimFieldGroups[i].ClaimFields);
            }

            // Same as ValidateErrorsOnly but over every field, so required-field warnings count
            // too.
            var value = fields.Select(field => field.Validate(true)).ToList().TrueForAll(isValid => isValid);
            
            return value;
        }

        public IClaimField GetFieldByKey(string key)
        {
            // Keys match case-insensitively. Groups are searched in wizard order and the first
            // match wins; null is returned when none match.
            return ClaimFieldGroups.SelectMany(f => f.ClaimFields).FirstOrDefault(fc => fc.Key.ToUpperInvariant() == key.ToUpperInvariant());
        }

        public ClaimFieldGroup GetGroupByKey(string key)
        {
            return ClaimFieldGroups.FirstOrDefault(f => f.GroupKey.ToUpperInvariant() == key.ToUpperInvariant());
        }

        public ClaimFieldGroup GetGroupByFieldKey(string key)
        {
            // Returns the first group holding a field with the key, or null.
            return ClaimFieldGroups.FirstOrDefault(f => f.ClaimFields.Any(fc => fc.Key.ToUpperInvariant() == key.ToUpperInvariant()));
        }

        public void SetFieldByKey(string key, object value)
        {
            var fieldToUpdate = ClaimFieldGroups
                .SelectMany(f => f.ClaimFields)
                .FirstOrDefault(fc => fc.Key.ToUpperInvariant() == key.ToUpperInvariant());

            if (fieldToUpdate != null)
            {
                // The value is set directly, without running the field's validation.
                fieldToUpdate.Value = value;
            }

            // Both notifications are raised even when no field matched.
            RaisePropertyChanged(nameof(ClaimFieldGroups));
            RaisePropertyChanged(nameof(Claim));
        }

        private async Task AddPicture()
        {
            var pictureField = GetFieldByKey("ADDPICTURE");
            // The limit comes from the ADDPICTURE field. With a maximum of 3 and 3 images already
            // attached, the alert shows instead of the picture menu.
            if (pictureField != null && Claim.Images.Count < pictureField.MaxAmountOfReoccurence)
            {
                ShowImageOverlay();
            }
            else
            {
                // The alert text is formatted with the maximum number of pictures.
                await _dialogService.ShowAlertAsync(GetFormattedTranslationForKey("claimwizard.validation.maxquantity.label", pictureField.MaxAmountOfReoccurence), GetTranslationForKey("generic.warning.warningtitle.label"), GetTranslationForKey("generic.alert.ok.button"));
            }
        }

        private void RemovePicture(ClaimImage image)
        {
            // Removed from the claim first. The list is then rebuilt as a new collection, so the
            // setter sees a different instance and raises a change.
            Claim.Images.Remove(image);

            ClaimImageList = new ObservableRangeCollection<ClaimImage>(Claim.Images);

            if(ClaimImageList.Count == 0)
            {
                // With no images left, the picture field is cleared so it no longer holds a file
                // name.
                SetFieldByKey("ADDPICTURE", null);
            }
        }

        private async Task Pickture()
        {
            // The picture menu overlay is closed before any permission prompt or picker opens.
            IsOverlayVisible = false;

            // Storage read permission is requested only if not already granted. Any status other
            // than Granted goes to the settings prompt.
            var status = await Permissions.CheckStatusAsync<Permissions.StorageRead>();
            if (status != PermissionStatus.Granted)
            {
                status = await Permissions.RequestAsync<Permissions.StorageRead>();
            }

            if (status == PermissionStatus.Granted)
            {
                // The media plugin must be initialised before its support flags are read.
                await Plugin.Media.CrossMedia.Current.Initialize();

                if (!Plugin.Media.CrossMedia.Current.IsPickPhotoSupported)
                {
                    await _dialogService.ShowAlertAsync(GetTranslationForKey("generic.photos.featurenotsupported.label"), GetTranslationForKey("generic.photos.notsupported.label"), GetTranslationForKey("generic.alert.ok.button"));
                    return;
                }

                // Photos are picked at the plugin's Medium size. A cancelled pick returns null,
                // and the method then leaves without changes.
                var file = await Plugin.Media.CrossMedia.Current.PickPhotoAsync(new Plugin.Media.Abstractions.PickMediaOptions
                {
                    PhotoSize = Plugin.Media.Abstractions.PhotoSize.Medium
                });

                if (file == null)
                {
                    return;
                }

                var claimImage = new ClaimImage
                {
                    Path = file.Path
                };

                if (file != null)
                {
                    using (var memoryStream = new System.IO.MemoryStream())
                    {
                        // The bytes come from the stream with the image rotated for storage, so
                        // the stored bytes carry that orientation rather than the file's raw
                        // bytes.
                        file.GetStreamWithImageRotatedForExternalStorage().CopyTo(memoryStream);
                        claimImage.FileBytes = memoryStream.ToArray();
                    }
                }

                Claim.Images.Add(claimImage);

                ClaimImageList = new ObservableRangeCollection<ClaimImage>(Claim.Images);

                // The picture field holds only the file name of the last added image. Images are
                // counted separately in Claim.Images.
                SetFieldByKey("ADDPICTURE", (new System.IO.FileInfo(claimImage.Path)).Name);
            }
            else
            {
                // When the user agrees in the dialog, the app's settings page opens so permissions
                // can be granted there.
                if (await ShowPermissionsDialog(GetTranslationForKey("generic.photos.missingpermissions.label"), GetTranslationForKey("generic.photos.permissiondenied.label")))
                {
                    AppInfo.ShowSettingsUI();
                }
            }

        }

        private async Task TakePicture()
        {
            IsOverlayVisible = false;

            // Both camera and storage write are needed. Each is requested only if missing, and
            // both must end up granted before the camera opens.
            var cameraStatus = await Permissions.CheckStatusAsync<Permissions.Camera>();
            var storageStatusWrite = await Permissions.CheckStatusAsync<Permissions.StorageWrite>();

            if (cameraStatus != PermissionStatus.Granted)
            {
                cameraStatus = await Permissions.RequestAsync<Permissions.Camera>();
            }

            if (storageStatusWrite != PermissionStatus.Granted)
            {
                storageStatusWrite = await Permissions.RequestAsync<Permissions.StorageWrite>();
            }

            if (cameraStatus == PermissionStatus.Granted && storageStatusWrite == PermissionStatus.Granted)
            {
                await Plugin.Media.CrossMedia.Current.Initialize();

                if (!Plugin.Media.CrossMedia.Current.IsTakePhotoSupported)
                {
                    await _dialogService.ShowAlertAsync(GetTranslationForKey("generic.photos.featurenotsupported.label"), GetTranslationForKey("generic.photos.notsupported.label"), GetTranslationForKey("generic.alert.ok.button"));
                    return;
                }

                // Each photo gets a new GUID file name in the temp folder, is limited to 1500
                // pixels on its longest side at full quality, and is also saved to the device
                // album.
                var file = await Plugin.Media.CrossMedia.Current.TakePhotoAsync(new Plugin.Media.Abstractions.StoreCameraMediaOptions
                {
                    Directory = "ElroVo/temp_images/",
                    Name = $"{Guid.NewGuid()}.jpg",
                    MaxWidthHeight = 1500,
                    CompressionQuality = 100,
                    PhotoSize = Plugin.Media.Abstractions.PhotoSize.MaxWidthHeight,
                    SaveToAlbum = true
                });


                // A cancelled capture returns null and leaves the claim unchanged.
                if (file == null)
                {
                    return;
                }

                var claimImage = new ClaimImage
                {
                    Path = file.Path
                };

                if (file != null)
                {
                    using (var memoryStream = new System.IO.MemoryStream())
                    {
                        file.GetStreamWithImageRotatedForExternalStorage().CopyTo(memoryStream);
                        claimImage.FileBytes = memoryStream.ToArray();
                    }
                }

                Claim.Images.Add(claimImage);

                ClaimImageList = new ObservableRangeCollection<ClaimImage>(Claim.Images);

                // As with picked photos, the field records only the latest file name.
                SetFieldByKey("ADDPICTURE", (new System.IO.FileInfo(claimImage.Path)).Name);
            }
            else
            {
                if (await ShowPermissionsDialog(GetTranslationForKey("generic.photos.missingpermissions.label"), GetTranslationForKey("generic.photos.permissiondenied.label")))
                {
                    AppInfo.ShowSettingsUI();
                }
            }
        }

        private void ShowDraftOverlay()
        {
            // The overlay title is set before the overlay opens so the heading shows the draft
            // actions text.
            OverlayTitle = GetTranslationForKey("claimwizard.popup.claimactions.label");
            ShowOverlay(DraftOverlay);
        }

        private void ShowImageOverlay()
        {
            OverlayTitle = GetTranslationForKey("claimwizard.popup.selectpicture.label");
            ShowOverlay(ImageOverlay);
        }

        /// <summary>
        /// Both overlays are built from views looked up by name in the current page's resources, so
        /// the page must define ImageOverlay and DraftOverlay. The base setup runs first.
        /// </summary>
        protected override void SetupOverlays()
        {
            base.SetupOverlays();

            ImageOverlay = new Overlay
            {
                Template = new ControlTemplate(typeof(Talteto.Shared.Controls.Overlays.DefaultMenuOverlayTemplate)),
                Content = ResourceFinder.GetLocalResource<View>(CurrentPage, "ImageOverlay")
            };

            DraftOverlay = new Overlay
            { 
                Template = new ControlTemplate(typeof(Talteto.Shared.Controls.Overlays.DefaultMenuOverlayTemplate)),
                Content = ResourceFinder.GetLocalResource<View>(CurrentPage, "DraftOverlay")
            };
        }
    }
}
