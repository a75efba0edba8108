/*
 * Runs a claim creation wizard with several steps. Init takes a Claim, loads the user profile and
 * the emergency number, then turns the claim reason's specification groups into ClaimFieldGroups,
 * one wizard step per group, with prefilled values and validation rules. CurrentPosition indexes
 * that list; MoveToStep walks it and passes over groups flagged Skip, and a forward move succeeds
 * only when the current group validates. Switches, unit changes, a returned delivery and pictures
 * change field values, Skip flags and rules while the user works. Before a draft save or the
 * review page, PrepareClaimForSaving copies every field value back into the Claim's specification
 * groups.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using FormsToolkit;
using ElroVo.Mappings;
using ElroVo.Validations.Interfaces;
using ElroVo.Validations.Rules;
using ElroVo.ViewModels;
using ElroVo.ViewModels.Claims;
using Talteto.Models.Enums;
using Talteto.Models.Restaurant.Claims;
using Talteto.Models.Restaurant.Deliveries;
using Talteto.Models.Shared.Profile;
using Talteto.Shared.Helpers;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Services.Restaurant.Interfaces;
using MvvmHelpers;
using Newtonsoft.Json;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ElroVo.PageModels.Restaurant
{
    /// <summary>
    /// Page model for the create wizard. ClaimFieldGroups is the list of steps and Claim is the
    /// object being filled; the two stay separate until PrepareClaimForSaving maps one onto the
    /// other.
    /// </summary>
    public class ClaimWizardCreatePageModel : BasePageModel
    {
        private readonly IClaimMasterDataService _claimMasterDataService;

        private readonly IClaimService _claimService;

        private readonly ILookupService _lookupService;

        private readonly IProfileService _profileService;

        /// <summary>
        /// Group keys whose steps hide the secondary draft options. ShowSecondaryOptions compares
        /// the current group's key, upper-cased, against this list.
        /// </summary>
        private readonly List<string> _groupsWithoutSaveDraft = new List<string> { "DELIVERY", "GUESTINVOLVED", "DATAOFGUEST", "GUESTDATA", "GUESTEMERGENCY" };

        /// <summary>
        /// Set by GetProfileInfo during Init and read by LoadSpecificationGroups to prefill the
        /// email, contact phone and contact name fields. It is null until that call returns.
        /// </summary>
        private ProfileData _currentUserData;

        /// <summary>
        /// Zero-based index into ClaimFieldGroups of the visible step. Write it through
        /// CurrentPosition so that validation and the step flag notifications run.
        /// </summary>
        private int _currentPosition;

        /// <summary>
        /// Counts calls to BackdoorAddImage. Nothing resets it.
        /// </summary>
        private int _backdoorEnableCounter;

        private ObservableRangeCollection<KeyValuePair<string, string>> _uomTypes = new ObservableRangeCollection<KeyValuePair<string, string>>();

        private ObservableRangeCollection<ClaimFieldGroup> _claimFieldGroups = new ObservableRangeCollection<ClaimFieldGroup>();

        private ObservableRangeCollection<ClaimImage> _claimImageList = new ObservableRangeCollection<ClaimImage>();

        /// <summary>
        /// The DELIVERY group, kept here only when the claim originated from a delivery. In that
        /// case it is left out of ClaimFieldGroups and PrepareClaimForSaving appends it again; for
        /// other claims it stays null.
        /// </summary>
        private ClaimFieldGroup _deliveryGroup;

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

        private ICommand _pickDeliveryCommand;

        private ICommand _wizardBackCommand;

        private ICommand _wizardNextCommand;

        private ICommand _saveDraftCommand;

        private ICommand _reviewCommand;

        private ICommand _dismissHeadsUpMessageCommand;

        private ICommand _uomValueChangedCommand;

        private ICommand _switchValueChangedCommand;

        private ICommand _backdoorAddImageCommand;


        public Claim Claim
        {
            get { return _claim; }

            set
            {
                // Reference or Equals comparison; assigning the same Claim raises no change
                // notification.
                if (Equals(_claim, value))
                {
                    return;
                }

                _claim = value;
                RaisePropertyChanged("Claim");
            }
        }

        public bool IsHeadsUpMessageVisible
        {
            get { return _isHeadsUpMessageVisible; }

            set
            {
                if (_isHeadsUpMessageVisible == value)
                {
                    return;
                }

                _isHeadsUpMessageVisible = value;
                RaisePropertyChanged("IsHeadsUpMessageVisible");
            }
        }

        public string Title
        {
            get { return _title; }

            set
            {
                if (string.Equals(_title, value, StringComparison.Ordinal))
                {
                    return;
                }

                _title = value;
                RaisePropertyChanged("Title");
            }
        }

        public string EmergencyNumber
        {
            get { return _emergencyNumber; }

            set
            {
                if (string.Equals(_emergencyNumber, value, StringComparison.Ordinal))
                {
                    return;
                }

                _emergencyNumber = value;
                RaisePropertyChanged("EmergencyNumber");
            }
        }

        protected Overlay ImageOverlay
        {
            get { return _imageOverlay; }

            set
            {
                if (Equals(_imageOverlay, value))
                {
                    return;
                }

                _imageOverlay = value;
                RaisePropertyChanged("ImageOverlay");
            }
        }

        protected Overlay DraftOverlay
        {
            get { return _draftOverlay; }

            set
            {
                if (Equals(_draftOverlay, value))
                {
                    return;
                }

                _draftOverlay = value;
                RaisePropertyChanged("DraftOverlay");
            }
        }

        public bool IsFirstStep
        {
            // Reads the property rather than the field, so it always follows what the
            // CurrentPosition setter accepted.
            get { return CurrentPosition == 0; }
        }

        public bool IsLastStep
        {
            // With an empty group list, Count - 1 is -1, so this is false at position 0 while
            // IsFirstStep is true.
            get { return CurrentPosition == ClaimFieldGroups.Count - 1; }
        }

        public bool ShowSecondaryOptions
        {
            get
            {
                // The bounds check runs first so the indexer is never reached past the end. With
                // no groups the result is false. ToUpper uses the current culture, unlike the
                // invariant upper-casing used elsewhere.
                return _currentPosition <= ClaimFieldGroups.Count - 1 && !_groupsWithoutSaveDraft.Contains(ClaimFieldGroups[_currentPosition].GroupKey.ToUpper());
            }
        }

        public int CurrentPosition
        {
            get
            {
                return _currentPosition;
            }

            set
            {
                if (_currentPosition == value)
                {
                    return;
                }

                // Values outside the list, including the -1 that MoveToStep passes when no
                // unskipped step lies ahead, are ignored and raise nothing.
                if (value >= 0 && value <= ClaimFieldGroups.Count - 1)
                {
                    // A forward move needs the group at the old position to validate, and a
                    // failure leaves the position where it was. Moving back, or to the same place,
                    // never validates.
                    if (value > _currentPosition && ValidateCurrentGroup())
                    {
                        _currentPosition = value;
                        RaisePropertyChanged("CurrentPosition");
                    }
                    else if (value <= _currentPosition)
                    {
                        _currentPosition = value;
                        RaisePropertyChanged("CurrentPosition");
                    }

                    // These are raised for any in-range value, even after a failed forward
                    // validation, so bound views re-read the step flags either way.
                    RaisePropertyChanged("IsFirstStep");
                    RaisePropertyChanged("IsLastStep");
                    RaisePropertyChanged("ShowSecondaryOptions");
                }
            }
        }

        public ICommand CallCommand
        {
            get
            {
                return _callCommand;
            }

            set
            {
                if (Equals(_callCommand, value))
                {
                    return;
                }

                _callCommand = value;
                RaisePropertyChanged("CallCommand");
            }
        }

        public ICommand AddPictureCommand
        {
            get
            {
                return _addPictureCommand;
            }

            set
            {
                if (Equals(_addPictureCommand, value))
                {
                    return;
                }

                _addPictureCommand = value;
                RaisePropertyChanged("AddPictureCommand");
            }
        }

        public ICommand ChoosePictureCommand
        {
            get
            {
                return _choosePictureCommand;
            }

            set
            {
                if (Equals(_choosePictureCommand, value))
                {
                    return;
                }

                _choosePictureCommand = value;
                RaisePropertyChanged("ChoosePictureCommand");
            }
        }

        public ICommand TakePictureCommand
        {
            get
            {
                return _takePictureCommand;
            }

            set
            {
                if (Equals(_takePictureCommand, value))
                {
                    return;
                }

                _takePictureCommand = value;
                RaisePropertyChanged("TakePictureCommand");
            }
        }

        public ICommand RemovePictureCommand
        {
            get
            {
                return _removePictureCommand;
            }

            set
            {
                if (Equals(_removePictureCommand, value))
                {
                    return;
                }

                _removePictureCommand = value;
                RaisePropertyChanged("RemovePictureCommand");
            }
        }

        public ICommand PickDeliveryCommand
        {
            get
            {
                return _pickDeliveryCommand;
            }

            set
            {
                if (Equals(_pickDeliveryCommand, value))
                {
                    return;
                }

                _pickDeliveryCommand = value;
                RaisePropertyChanged("PickDeliveryCommand");
            }
        }

        public ICommand WizardBackCommand
        {
            get
            {
                return _wizardBackCommand;
            }

            set
            {
                if (Equals(_wizardBackCommand, value))
                {
                    return;
                }

                _wizardBackCommand = value;
                RaisePropertyChanged("WizardBackCommand");
            }
        }

        public ICommand WizardNextCommand
        {
            get
            {
                return _wizardNextCommand;
            }

            set
            {
                if (Equals(_wizardNextCommand, value))
                {
                    return;
                }

                _wizardNextCommand = value;
                RaisePropertyChanged("WizardNextCommand");
            }
        }

        public ICommand SaveDraftCommand
        {
            get
            {
                return _saveDraftCommand;
            }

            set
            {
                if (Equals(_saveDraftCommand, value))
                {
                    return;
                }

                _saveDraftCommand = value;
                RaisePropertyChanged("SaveDraftCommand");
            }
        }

        public ICommand ReviewCommand
        {
            get
            {
                return _reviewCommand;
            }

            set
            {
                if (Equals(_reviewCommand, value))
                {
                    return;
                }

                _reviewCommand = value;
                RaisePropertyChanged("ReviewCommand");
            }
        }

        public ICommand DismissHeadsUpMessageCommand
        {
            get
            {
                return _dismissHeadsUpMessageCommand;
            }

            set
            {
                if (Equals(_dismissHeadsUpMessageCommand, value))
                {
                    return;
                }

                _dismissHeadsUpMessageCommand = value;
                RaisePropertyChanged("DismissHeadsUpMessageCommand");
            }
        }

        public ICommand UomValueChangedCommand
        {
            get
            {
                return _uomValueChangedCommand;
            }

            set
            {
                if (Equals(_uomValueChangedCommand, value))
                {
                    return;
                }

                _uomValueChangedCommand = value;
                RaisePropertyChanged("UomValueChangedCommand");
            }
        }

        public ICommand SwitchValueChangedCommand
        {
            get
            {
                return _switchValueChangedCommand;
            }

            set
            {
                if (Equals(_switchValueChangedCommand, value))
                {
                    return;
                }

                _switchValueChangedCommand = value;
                RaisePropertyChanged("SwitchValueChangedCommand");
            }
        }

        public ICommand BackdoorAddImageCommand
        {
            get
            {
                return _backdoorAddImageCommand;
            }

            set
            {
                if (Equals(_backdoorAddImageCommand, value))
                {
                    return;
                }

                _backdoorAddImageCommand = value;
                RaisePropertyChanged("BackdoorAddImageCommand");
            }
        }

        public ObservableRangeCollection<KeyValuePair<string, string>> UomTypes
        {
            get
            {
                return _uomTypes;
            }

            set
            {
                if (Equals(_uomTypes, value))
                {
                    return;
                }

                _uomTypes = value;
                RaisePropertyChanged("UomTypes");
            }
        }

        public ObservableRangeCollection<ClaimFieldGroup> ClaimFieldGroups
        {
            get
            {
                return _claimFieldGroups;
            }

            set
            {
                if (Equals(_claimFieldGroups, value))
                {
                    return;
                }

                _claimFieldGroups = value;
                // Replacing the collection changes the count that IsLastStep and
                // ShowSecondaryOptions depend on, so both are refreshed together with the list
                // itself.
                RaisePropertyChanged("IsLastStep");
                RaisePropertyChanged("ShowSecondaryOptions");
                RaisePropertyChanged("ClaimFieldGroups");
            }
        }

        public ObservableRangeCollection<ClaimImage> ClaimImageList
        {
            get
            {
                return _claimImageList;
            }

            set
            {
                if (Equals(_claimImageList, value))
                {
                    return;
                }

                _claimImageList = value;
                RaisePropertyChanged("ClaimImageList");
            }
        }

        public ClaimWizardCreatePageModel(
            IClaimMasterDataService claimMasterDataService,
            IClaimService claimService,
            ILookupService lookupService,
            IProfileService profileService)
        {
            // Stores the services, then assigns each command through its property setter so that
            // bindings receive the change notifications.
            _claimService = claimService;
            _claimMasterDataService = claimMasterDataService;
            _lookupService = lookupService;
            _profileService = profileService;

            CallCommand = new Command(PlaceCall);

            AddPictureCommand = new Command(async (x) => await AddPicture());

            RemovePictureCommand = new Command<ClaimImage>(RemovePicture);

            // SecondaryCommand comes from the base class. Here it opens the draft actions overlay,
            // which offers SaveDraftCommand.
            SecondaryCommand = new Command(() => ShowDraftOverlay());

            // The bool parameter comes from the binding and gates the navigation inside
            // PickDelivery.
            PickDeliveryCommand = new Command<bool>(async (x) => await PickDelivery(x));

            UomValueChangedCommand = new Command<string>(UomValueChanged);

            SwitchValueChangedCommand = new Command<object>(SwitchValueChanged);

            BackdoorAddImageCommand = new Command(BackdoorAddImage);

            ChoosePictureCommand = new Command(async (x) => await Pickture());

            TakePictureCommand = new Command(async (x) => await TakePicture());

            ReviewCommand = new Command(async (x) => await Review());

            SaveDraftCommand = new Command(async (x) => await SaveDraft());

            DismissHeadsUpMessageCommand = new Command(DismissHeadsUpMessage);

            // Back and Next both go through MoveToStep, which passes over groups flagged Skip.
            WizardBackCommand = new Command(() => MoveToStep(false));

            WizardNextCommand = new Command(() => MoveToStep(true));
        }

        /// <summary>
        /// Init is async void, so its caller does not wait; IsLoading covers the awaits made here.
        /// Any exception is reported rather than rethrown, and finally always clears the loading
        /// flag. Init data that is not a Claim is ignored.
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
                    if (initData is Claim claim)
                    {
                        Claim = claim;

                        // The heads-up message shows only when the reason is marked DEBIT in any
                        // letter case. A null Reason gives null, which does not equal "DEBIT", so
                        // the message stays hidden.
                        IsHeadsUpMessageVisible = Claim.Reason?.CreditOrDebit.ToUpperInvariant() == "DEBIT";

                        Title = Claim.IsProductClaim ? GetTranslationForKey("claimwizard.page.productclaimtitle.label") : GetTranslationForKey("claimwizard.page.serviceclaimtitle.label");

                        // The profile must be loaded before LoadSpecificationGroups runs, because
                        // the prefills read it.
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

        public override void ReverseInit(object returnedData)
        {
            // Only a DeliveryItem coming back to this page is acted on; other returned data is
            // ignored here.
            base.ReverseInit(returnedData);

            //Claims coming back from deliveries will have a delivery picked. Allow the page model to setup
            //the locked in delivery group and underlying specifications
            if (returnedData is DeliveryItem)
            {
                Claim.Delivery = returnedData as DeliveryItem;

                // Writes the delivery into the DELIVERY field, then replays the current UOM value
                // so that UomValueChanged sets the quantity maximum from this delivery's invoiced
                // units or cases.
                SetFieldByKey("DELIVERY", Claim.Delivery);

                var field = GetFieldByKey("UOM");

                UomValueChanged(field.Value?.ToString());
            }
        }

        /// <summary>
        /// When online, builds the specification groups and saves the claim as a draft. Only
        /// error-flagged fields are checked here, so fields that are merely required do not block a
        /// draft.
        /// </summary>
        private async Task SaveDraft()
        {
            try
            {
                // Hides the draft overlay that started this action before any await, so the menu
                // closes at once.
                IsOverlayVisible = false;

                if (IsConnected)
                {
                    IsSaving = true;

                    IsSavingText = GetTranslationForKey("claimwizard.info.validatingclaim.label");
                    if (ValidateErrorsOnly())
                    {
                        PrepareClaimForSaving();

                        var claimResult = await _claimService.SaveClaim(Claim, true);

                        // Only a Created status counts as success. Any other status shows the
                        // not-saved alert and keeps the wizard open.
                        if (claimResult.Status == SynchronizationTaskStatus.Created)
                        {
                            _trackerService.TrackEvent("claim form", "save draft", CurrentPosition.ToString());

                            // Listeners hear about the save before the modal closes. The scroll
                            // message is sent only after the pop has completed.
                            MessagingService.Current.SendMessage("ClaimSaved");

                            await CoreMethods.PopModalNavigationService(true);

                            MessagingService.Current.SendMessage("ClaimsScrollHack");
                        }
                        else
                        {
                            await _dialogService.ShowAlertAsync(GetTranslationForKey("claimwizard.alert.notsavedmessage.label"), GetTranslationForKey("claimwizard.alert.notsavedtitle.label"), GetTranslationForKey("generic.alert.ok.button"));
                        }
                    }
                    else
                    {
                        await _dialogService.ShowAlertAsync(GetTranslationForKey("claimwizard.alert.fieldsrequired.label"), GetTranslationForKey("claimwizard.alert.notsavedtitle.label"), GetTranslationForKey("generic.alert.ok.button"));
                    }
                }
                else
                {
                    await ShowOfflineMessage();
                }
            }
            finally
            {
                // Clears the saving flag on every path, including offline, failed validation and a
                // failed save.
                IsSaving = false;
            }
        }

        /// <summary>
        /// Unlike SaveDraft, this validates only the current group, not the whole claim. It then
        /// builds the specification groups and pushes the summary page in create mode with this
        /// same Claim instance. When validation fails, the method does nothing more.
        /// </summary>
        private async Task Review()
        {
            try
            {
                if (IsConnected)
                {
                    IsSaving = true;

                    IsSavingText = GetTranslationForKey("claimwizard.info.validatingclaim.label");

                    if (ValidateCurrentGroup())
                    {
                        PrepareClaimForSaving();

                        var viewModel = new ClaimSummaryViewModel
                        {
                            Claim = Claim,
                            WizardMode = ClaimWizardMode.Create
                        };

                        await PushPageModel<ClaimSummaryPageModel>(viewModel, false);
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

        /// <summary>
        /// Rebuilds Claim.SpecificationGroups from scratch on every call, so calls from both
        /// SaveDraft and Review never pile up groups. Each field becomes one specification whose
        /// value is the field value as text, and some keys also copy their value onto properties of
        /// the Claim.
        /// </summary>
        private void PrepareClaimForSaving()
        {
            Claim.SpecificationGroups = new List<ClaimSpecificationGroup>();

            foreach (var group in ClaimFieldGroups)
            {
                var specificationGroup = group.ToClaimSpecificationGroup();

                foreach (var field in group.ClaimFields)
                {
                    var claimSpecification = field.ToClaimSpecification();

                    var localValue = field.Value?.ToString();

                    // Dates are rewritten in year-month-day form. TryParse reads the text in the
                    // current culture, and text that does not parse is kept unchanged.
                    if (field.DataType.ToUpperInvariant() == "DATE" && localValue != null && DateTime.TryParse(localValue, out DateTime date))
                    {
                        localValue = date.ToString("yyyy-MM-dd");
                    }

                    if (field.Key.ToUpperInvariant() == "QUANTITY" && localValue != null)  //When the value was descoped, it would be null
                    {
                        // Convert.ToDecimal reads the text in the current culture. A null value is
                        // passed over, so Claim.Quantity keeps its previous value.
                        Claim.Quantity = Convert.ToDecimal(localValue);
                    }

                    if (field.Key.ToUpperInvariant() == "UOM")
                    {
                        // The unit key is copied even when it is null, which clears Claim.UomKey.
                        Claim.UomKey = localValue;
                    }

                    if (field.Key.ToUpperInvariant() == "DELIVERY" && Claim.Delivery != null)
                    {
                        //The delivery field comes prepopulated with the sw id, we need the delivery line id
                        localValue = Claim.Delivery.DeliveryLineId;

                        //Store the delivery key just in case
                        Claim.DeliveryKey = Claim.Delivery.DeliveryKey;

                        //Store the delivery date as per legacy implementation
                        Claim.DeliveryDate = Claim.Delivery.DeliveryDate.Value;
                    }

                    // The possibly rewritten text is what gets stored. For the delivery field that
                    // is the delivery line id, not the value the field held.
                    claimSpecification.SpecificationValue = localValue;

                    specificationGroup.ClaimSpecifications.Add(claimSpecification);
                }

                // Groups keep the order of ClaimFieldGroups, which is the order of the reason's
                // groups minus any that were dropped.
                Claim.SpecificationGroups.Add(specificationGroup);
            }

            //Trim the delivery fields down if the claim originated from a delivery. The delivery group
            //will always be locked in. In this scenario, we don't want the extra group as well as
            //the UOM and Quantity
            if (Claim.OriginatedFromDelivery)
            {
                // Removes a DELIVERY group built by the loop above, if there is one, so that the
                // stored group appended below is the only delivery group.
                var group =
                    Claim.SpecificationGroups.FirstOrDefault(x => x.SpecificationGroupKey.ToUpperInvariant() == "DELIVERY");

                if (group != null)
                {
                    Claim.SpecificationGroups.Remove(group);
                }

                //Find the locked in delivery field and set it to lock id
                var deliveryField = _deliveryGroup.ClaimFields.FirstOrDefault(x => x.Key.ToUpperInvariant() == "DELIVERY");
                // The stored group never went through the loop above, so its delivery field is set
                // to the line id directly before the group is mapped and appended last.
                if (deliveryField != null)
                {
                    deliveryField.Value = Claim.Delivery.DeliveryLineId;

                    Claim.SpecificationGroups.Add(_deliveryGroup.ToClaimSpecificationGroup());
                }
            }
        }

        /// <summary>
        /// Moves one visible step back or forward. Tracking reads CurrentPosition after the setter
        /// has run, so a blocked move records the unchanged step.
        /// </summary>
        private void MoveToStep(bool forward)
        {
            // Without any skipped group, the plain plus or minus one branch is used. The setter
            // still rejects steps outside the list and forward moves that fail validation.
            if (ClaimFieldGroups.Any(x => x.Skip))
            {
                // Searches from the next position for the first group that is not skipped. If
                // there is none the result is -1, which the setter ignores, so the position stays
                // put.
                var availableForward = ClaimFieldGroups.ToList().FindIndex(CurrentPosition + 1, x => x.Skip == false);
                // Example: at position 4, where group 3 is skipped and group 2 is not, the
                // reversed prefix is [3,2,1,0] and the first unskipped entry sits at index 1, so
                // the step is 4 - (1 + 1) = 2. If no earlier group is unskipped, FindIndex gives
                // -1, the step equals the current position, and the setter returns early.
                var availableBack = CurrentPosition - (ClaimFieldGroups.ToList().Take(CurrentPosition).Reverse().ToList()
                                                           .FindIndex(x => x.Skip == false) + 1);

                if (forward)
                {
                    CurrentPosition = availableForward;
                    _trackerService.TrackEvent("claim form", "go to next page in wizard", CurrentPosition.ToString());
                }
                else
                {
                    CurrentPosition = availableBack;
                    _trackerService.TrackEvent("claim form", "go to previous page in wizard", CurrentPosition.ToString());
                }
            }
            else
            {
                if (forward)
                {
                    CurrentPosition += 1;
                    _trackerService.TrackEvent("claim form", "go to next page in wizard", CurrentPosition.ToString());
                }
                else
                {
                    CurrentPosition -= 1;
                    _trackerService.TrackEvent("claim form", "go to previous page in wizard", CurrentPosition.ToString());
                }
            }
        }

        /// <summary>
        /// Maps the claim reason's specification groups and fields into wizard groups, attaches the
        /// rules, prefills values from the product and the profile, and marks the steps to skip.
        /// Any exception is reported, and ClaimFieldGroups then keeps its previous value.
        /// </summary>
        private void LoadSpecificationGroups()
        {
            try
            {
                var groups = Claim.Reason.SpecificationGroups.ToList();

                var mappedGroups = new List<ClaimFieldGroup>();

                // Counts only the groups that are kept, so each kept group's Index matches its
                // position in ClaimFieldGroups.
                var index = 0;

                foreach (var group in groups)
                {
                    var mappedGroup = group.ToClaimFieldGroup();

                    mappedGroup.Index = index;

                    foreach (var field in group.ClaimSpecifications)
                    {
                        var mappedField = field.ToClaimField();

                        // Rules are attached to each field before any prefill sets its value.
                        SetupValidation(mappedField);

                        if (mappedField.Key.ToUpperInvariant() == "UOM")
                        {
                            // Weight-based products default to IndUomKey, which UomValueChanged
                            // pairs with invoiced units. Other products default to SuUomKey, which
                            // it pairs with invoiced cases.
                            if (Claim.Product.IsWeightBasedSW)
                            {
                                (mappedField as ClaimField).Value = Claim.Product.IndUomKey;
                            }
                            else
                            {
                                (mappedField as ClaimField).Value = Claim.Product.SuUomKey;
                            }
                        }

                        // The email prefill is matched on data type, while phone and name below
                        // are matched on key.
                        if (mappedField.DataType.ToUpperInvariant() == "EMAIL")
                        {
                            (mappedField as ClaimField).Value = _currentUserData.Email;
                        }

                        if (mappedField.Key.ToUpperInvariant() == "CONTACTPHONE")
                        {
                            (mappedField as ClaimField).Value = _currentUserData.PhoneNumber;
                        }

                        if (mappedField.Key.ToUpperInvariant() == "CONTACTNAME")
                        {
                            (mappedField as ClaimField).Value = _currentUserData.FullName;
                        }

                        //A product with out a rem bbd value can be considered
                        //never expiring. We should just fill it with a doomesday
                        //date to get past the final validation.

                        if (mappedField.Key.ToUpperInvariant() == "BBDATE" &&
                            Claim.Product.RemainBbdDays.GetValueOrDefault() == 0)
                        {
                            (mappedField as ClaimField).Value = new DateTime(2099, 1, 1);
                        }

                        mappedGroup.ClaimFields.Add(mappedField);
                    }

                    // Guest groups start out skipped. SwitchValueChanged shows them when the
                    // GUESTINVOLVED and DATAOFGUEST switches are turned on.
                    if (mappedGroup.GroupKey.ToUpperInvariant() == "DATAOFGUEST" || mappedGroup.GroupKey.ToUpperInvariant() == "GUESTDATA" || mappedGroup.GroupKey.ToUpperInvariant() == "GUESTEMERGENCY")
                    {
                        mappedGroup.Skip = true;
                    }

                    // Uses the same zero-days test as the BBDATE field prefill above, so the step
                    // is hidden while its field already holds a value that passes validation.
                    if ((Claim.Product?.RemainBbdDays ?? 0) == 0 && mappedGroup.GroupKey.ToUpperInvariant() == "BBDATE")
                    {
                        mappedGroup.Skip = true;
                    }

                    // Kept aside before the filter below, which then leaves this group out of the
                    // wizard.
                    if (Claim.OriginatedFromDelivery && mappedGroup.GroupKey.ToUpperInvariant() == "DELIVERY")
                    {
                        _deliveryGroup = mappedGroup;
                    }

                    // For claims from a delivery, the DELIVERY, UOM and QUANTITY groups are left
                    // out. Every group is kept for other claims.
                    if (!Claim.OriginatedFromDelivery || (mappedGroup.GroupKey.ToUpperInvariant() != "DELIVERY" && mappedGroup.GroupKey.ToUpperInvariant() != "UOM" && mappedGroup.GroupKey.ToUpperInvariant() != "QUANTITY"))
                    {
                        mappedGroups.Add(mappedGroup);

                        index++;
                    }
                }

                // A new collection is assigned, so the setter also raises IsLastStep and
                // ShowSecondaryOptions.
                ClaimFieldGroups = new ObservableRangeCollection<ClaimFieldGroup>(mappedGroups);
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
            }
        }

        /// <summary>
        /// Attaches rules and severity flags to one field from its required flag, data type and
        /// key. This runs once per field while the groups are loaded.
        /// </summary>
        private void SetupValidation(IClaimField field)
        {
            if (field.IsRequired)
            {
                // Required fields are flagged as warnings. ValidateErrorsOnly, used for drafts,
                // skips them, while ValidateErrorsAndWarnings still applies the not-empty rule to
                // them.
                field.IsWarning = true;

                field.Validations.Add(new IsNotNullOrEmptyRule
                {
                    ValidationMessage = GetFormattedTranslationForKey("claimwizard.validation.requiredfield.label", field.Description)
                });
            }

            if (field.DataType.ToUpperInvariant() == "DELIVERY" || field.DataType.ToUpperInvariant() == "UOM" || field.DataType.ToUpperInvariant() == "GUESTEMERGENCY" || field.DataType.ToUpperInvariant() == "QUANTITY")
            {
                // These data types are error-level, so ValidateErrorsOnly checks them even for a
                // draft save.
                field.IsError = true;
            }

            if (field.DataType.ToUpperInvariant() == "EMAIL")
            {
                field.Validations.Add(new IsEmailRule { ValidationMessage = GetTranslationForKey("claimwizard.validation.validemail.label") });
            }

            if (field.Key.ToUpperInvariant() == "CONTACTPHONE")
            {
                // The phone number service is resolved from the FreshIOC container once, when the
                // rule is created.
                field.Validations.Add(new IsPhoneNumberRule(FreshMvvm.FreshIOC.Container.Resolve<IPhoneNumberService>()) { ValidationMessage = GetTranslationForKey("claimwizard.validation.validphonenumber.label") });
            }

            if (field.DataType.ToUpperInvariant() == "QUANTITY")
            {
                // Unless the reason's DefaultDeliUp is exactly "Y", quantity gets a maximum rule
                // starting at 0. In this class only UomValueChanged changes that maximum, and only
                // for claims with a delivery.
                if (Claim.Reason.DefaultDeliUp != "Y")
                {
                    field.Validations.Add(new MaxValueRule { ValidationMessage = GetFormattedTranslationForKey("claimwizard.validation.maxquantity.label", 0), MaxCount = 0 });
                }

                field.Validations.Add(new IsNotZeroValueRule { ValidationMessage = GetTranslationForKey("claimwizard.validation.quantitygreaterzero.label") });
            }

            if (field.Key.ToUpperInvariant() == "PRODUCTIONDATE")
            {
                // Production date rule, matched on key rather than data type.
                field.Validations.Add(new IsBeforeTodayRule { ValidationMessage = GetTranslationForKey("claimwizard.validation.proddatebeforetoday.label") });
            }
        }

        private void SwitchValueChanged(object obj)
        {
            // Casts field.Value to bool, so it expects switch fields that carry a boolean.
            if (obj is IClaimField field)
            {
                if (field.Key.ToUpperInvariant() == "GUESTINVOLVED")
                {
                    var guestDataGroup = GetGroupByKey("DATAOFGUEST");
                    var guestEmergencyGroup = GetGroupByKey("GUESTEMERGENCY");
                    var guestInfoGroup = GetGroupByKey("GUESTDATA");
                    var guestEmergencyField = GetFieldByKey("GUESTEMERGENCY");

                    if (guestDataGroup != null)
                    {
                        // Turning GUESTINVOLVED on shows the guest data and emergency steps, and
                        // turning it off hides them.
                        guestDataGroup.Skip = !(bool)field.Value;
                    }

                    if (guestEmergencyGroup != null)
                    {
                        guestEmergencyGroup.Skip = !(bool)field.Value;
                    }

                    // GUESTDATA is only ever hidden here. Whether it shows after GUESTINVOLVED is
                    // turned on is left to the DATAOFGUEST switch below.
                    if (guestInfoGroup != null && !(bool)field.Value)
                    {
                        guestInfoGroup.Skip = true;
                    }

                    if (guestEmergencyField != null)
                    {
                        //Make sure the validations get cleared in the event the page had already been in this state
                        guestEmergencyField.Validations.Clear();

                        // Clear removes every rule on that field, including any that
                        // SetupValidation added. The field therefore ends with just the
                        // must-be-true rule when guests are involved, and with no rules otherwise.
                        if ((bool)field.Value)
                        {
                            guestEmergencyField.Validations.Add(new MustBeTrueRule { ValidationMessage = GetTranslationForKey("claimwizard.validation.acknowledgereachout.label") });
                        }
                    }
                }

                if (field.Key.ToUpperInvariant() == "DATAOFGUEST")
                {
                    var guestInfoGroup = GetGroupByKey("GUESTDATA");

                    if (guestInfoGroup != null)
                    {
                        // The GUESTDATA step follows this switch: on shows it, off hides it.
                        guestInfoGroup.Skip = !(bool)field.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Only MaxValueRule entries on the QUANTITY field are changed, and nothing happens for
        /// claims without a delivery. A param that matches neither product unit key leaves the
        /// rules as they were.
        /// </summary>
        private void UomValueChanged(string param)
        {
            //If this claim originated from a delivery, set the quantity validation to be the max of invoiced quantity
            if (Claim.Delivery != null)
            {
                var field = GetFieldByKey("QUANTITY");

                if (field.Validations.Count > 0)
                {
                    foreach (var rule in field.Validations)
                    {
                        if (rule is MaxValueRule maxRule)
                        {
                            if (param == Claim.Product.IndUomKey)
                            {
                                maxRule.ValidationMessage = GetFormattedTranslationForKey("claimwizard.validation.maxquantity.label", Claim.Delivery.InvoiceUnits);

                                // The cast truncates. Example: with InvoiceUnits at 12.7 the
                                // maximum becomes 12, while the message built just above shows
                                // 12.7.
                                maxRule.MaxCount = (int)Claim.Delivery.InvoiceUnits.Value;
                            }
                            else if (param == Claim.Product.SuUomKey)
                            {
                                maxRule.ValidationMessage = GetFormattedTranslationForKey("claimwizard.validation.maxquantity.label", Claim.Delivery.InvoiceCases);

                                maxRule.MaxCount = (int)Claim.Delivery.InvoiceCases.Value;
                            }
                        }
                    }
                }
            }
        }

        private async Task GetProfileInfo()
        {
            // Stores the profile for the prefills made later in LoadSpecificationGroups.
            _currentUserData = await _profileService.GetProfileInfo(true);
        }

        private void DismissHeadsUpMessage()
        {
            IsHeadsUpMessageVisible = false;
        }

        private async Task SetEmergencyNumber()
        {
            EmergencyNumber = await _lookupService.GetValueForKey("commonCustInfo", string.Empty, "EMERGENCYCALLNUMBER");

            // A lookup that returns null, empty or only whitespace falls back to a translated
            // label in upper case, so the call button always shows some text.
            if (string.IsNullOrEmpty(EmergencyNumber?.Trim()))
            {
                EmergencyNumber = GetTranslationForKey("claimwizard.form.emergencynotconfigured.button")?.ToUpperInvariant();
            }
        }

        private async Task PickDelivery(bool enabled)
        {
            if (IsConnected)
            {
                // Navigates only when the claim has a product and the binding passed true. The
                // product's SuKey goes to the delivery picker, and a DeliveryItem returned to this
                // page is handled by ReverseInit.
                if (Claim.Product != null && enabled)
                {
                    await PushPageModel<PickClaimDeliveryPageModel>(Claim.Product.SuKey, false);
                }
            }
            else
            {
                await ShowOfflineMessage();
            }
        }

        private void PlaceCall()
        {
            try
            {
                // Dials only a non-empty number. Every exception from the dialer, including a
                // device without dialer support, is reported and swallowed.
                if (!string.IsNullOrEmpty(EmergencyNumber))
                {
                    PhoneDialer.Open(EmergencyNumber);
                }
            }
            catch (ArgumentNullException ex)
            {
                _errorReportingService.ReportError(ex);
            }
            catch (FeatureNotSupportedException ex)
            {
                _errorReportingService.ReportError(ex);
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
            }
        }

        public bool ValidateCurrentGroup()
        {
            // The count check keeps the indexer in range. Only the group at the current position
            // is validated; the CurrentPosition setter calls this before a forward move, and
            // Review calls it before building the summary.
            return ClaimFieldGroups.Count >= CurrentPosition + 1 && ClaimFieldGroups[CurrentPosition].Validate();
        }

        public bool ValidateErrorsOnly()
        {
            //Validate errors across the board. Report back any and all issues if they exist

            var fields = new List<IClaimField>();

            for (var i = 0; i < ClaimFieldGroups.Count; i++)
            {
                fields.AddRange(ClaimFieldGroups[i].ClaimFields);
            }

            // ToList makes every error field run Validate and report its issues before TrueForAll
            // checks the results, whereas All would stop at the first failure and leave later
            // fields unmarked. With no error fields the result is true.
            return fields.Where(x => x.IsError).Select(field => field.Validate(reportIssues: true)).ToList().TrueForAll(isValid => isValid);
        }

        public bool ValidateErrorsAndWarnings()
        {
            //Validate errors and warnings across the board. Report back any and all issues if they exist

            var fields = new List<IClaimField>();

            for (var i = 0; i < ClaimFieldGroups.Count; i++)
            {
                fields.AddRange(ClaimFieldGroups[i].ClaimFields);
            }

            // Same approach as ValidateErrorsOnly, but over every field whatever its severity.
            return fields.Select(field => field.Validate(reportIssues: true)).ToList().TrueForAll(isValid => isValid);
        }

        public IClaimField GetFieldByKey(string key)
        {
            // Key matching ignores case. The first match wins, searching groups in list order, and
            // the result is null when no field has that key.
            return ClaimFieldGroups.SelectMany(f => f.ClaimFields).FirstOrDefault(fc => fc.Key.ToUpperInvariant() == key.ToUpperInvariant());
        }

        public ClaimFieldGroup GetGroupByKey(string key)
        {
            return ClaimFieldGroups.FirstOrDefault(f => f.GroupKey.ToUpperInvariant() == key.ToUpperInvariant());
        }

        public ClaimFieldGroup GetGroupByFieldKey(string key)
        {
            // Returns the first group holding a field with that key, ignoring case, or null.
            return ClaimFieldGroups.FirstOrDefault(f => f.ClaimFields.Any(fc => fc.Key.ToUpperInvariant() == key.ToUpperInvariant()));
        }

        public void SetFieldByKey(string key, object value)
        {
            var field = ClaimFieldGroups.SelectMany(f => f.ClaimFields).FirstOrDefault(fc => fc.Key.ToUpperInvariant() == key.ToUpperInvariant());

            if (field != null)
            {
                field.Value = value;
            }

            // Raised even when no field matched, so bound views re-read the groups and the claim
            // in every case.
            RaisePropertyChanged("ClaimFieldGroups");

            RaisePropertyChanged("Claim");
        }

        private async Task AddPicture()
        {
            var imageField = GetFieldByKey("ADDPICTURE");

            // The limit is the ADDPICTURE field's MaxAmountOfReoccurence, compared with
            // Claim.Images. Example: with a limit of 3 and three images, the alert shows instead
            // of the overlay.
            if ((imageField != null) && (Claim.Images.Count < imageField.MaxAmountOfReoccurence))
            {
                ShowImageOverlay();
            }
            else
            {
                await _dialogService.ShowAlertAsync(GetFormattedTranslationForKey("claimwizard.validation.maxpictures.label", imageField.MaxAmountOfReoccurence), GetTranslationForKey("generic.warning.warningtitle.label"), GetTranslationForKey("generic.alert.ok.button"));
            }
        }

        private void RemovePicture(ClaimImage image)
        {
            // Paths starting with http, in any letter case, are left in place, so only locally
            // added images can be removed.
            if (!image.Path.ToLowerInvariant().StartsWith("http"))
            {
                Claim.Images.Remove(image);

                // Rebuilt from Claim.Images so the bound list is a new collection that mirrors the
                // claim.
                ClaimImageList = new ObservableRangeCollection<ClaimImage>(Claim.Images);

                if (ClaimImageList.Count == 0)
                {
                    //Clear the image field so that validation will kick in. Bypass any validation by setting
                    //the value directly as such.
                    SetFieldByKey("ADDPICTURE", null);
                }
            }
        }

        private async Task Pickture()
        {
            // Closes the picture overlay before any permission prompt appears.
            IsOverlayVisible = false;

            //Check and request readwrite storage permissions
            var readStatus = await Permissions.CheckStatusAsync<Permissions.StorageRead>();

            if (readStatus != PermissionStatus.Granted)
            {
                readStatus = await Permissions.RequestAsync<Permissions.StorageRead>();
            }

            // Picking goes ahead only once read permission is granted, whether it already was or
            // the user granted it just now.
            if (readStatus == PermissionStatus.Granted)
            {
                await CrossMedia.Current.Initialize();

                if (!CrossMedia.Current.IsPickPhotoSupported)
                {
                    await _dialogService.ShowAlertAsync(GetTranslationForKey("generic.photos.featurenotsupported.label"), GetTranslationForKey("generic.photos.notsupported.label"), GetTranslationForKey("generic.alert.ok.button"));

                    return;
                }

                // The picker returns null when the user cancels, and the method then ends without
                // changes.
                var file = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions
                {
                    PhotoSize = PhotoSize.Medium
                });

                if (file == null)
                {
                    return;
                }

                var fileBytes = new ClaimImage
                {
                    Path = file.Path
                };

                if (file != null)
                {
                    using (var ms = new MemoryStream())
                    {
                        // Reads the stream with the image rotated for storage, so the stored bytes
                        // carry the corrected orientation.
                        file.GetStreamWithImageRotatedForExternalStorage().CopyTo(ms);

                        fileBytes.FileBytes = ms.ToArray();
                    }
                }

                Claim.Images.Add(fileBytes);

                ClaimImageList = new ObservableRangeCollection<ClaimImage>(Claim.Images);

                // Sets the field to the file name, a non-empty value, so the required rule on
                // ADDPICTURE passes.
                SetFieldByKey("ADDPICTURE", new FileInfo(fileBytes.Path).Name);
            }
            else
            {
                var goToSettings = await ShowPermissionsDialog(GetTranslationForKey("generic.photos.missingpermissions.label"), GetTranslationForKey("generic.photos.permissiondenied.label"));

                // Opens the app's settings only when the user chooses that in the permissions
                // dialog.
                if (goToSettings)
                {
                    AppInfo.ShowSettingsUI();
                }
            }
        }

        private async Task TakePicture()
        {
            IsOverlayVisible = false;

            //Check camera and storage write permissions
            var cameraStatus = await Permissions.CheckStatusAsync<Permissions.Camera>();

            var storageStatusWrite = await Permissions.CheckStatusAsync<Permissions.StorageWrite>();

            //Request the permissions that were not granted
            if (cameraStatus != PermissionStatus.Granted)
            {
                cameraStatus = await Permissions.RequestAsync<Permissions.Camera>();
            }

            if (storageStatusWrite != PermissionStatus.Granted)
            {
                storageStatusWrite = await Permissions.RequestAsync<Permissions.StorageWrite>();
            }

            // Both camera and storage write permissions must be granted; if either is denied, the
            // settings dialog is shown.
            if (cameraStatus == PermissionStatus.Granted && storageStatusWrite == PermissionStatus.Granted)
            {
                await CrossMedia.Current.Initialize();

                if (!CrossMedia.Current.IsTakePhotoSupported)
                {
                    await _dialogService.ShowAlertAsync(GetTranslationForKey("generic.photos.featurenotsupported.label"), GetTranslationForKey("generic.photos.notsupported.label"), GetTranslationForKey("generic.alert.ok.button"));

                    return;
                }

                // Each shot gets a new GUID file name so photos never overwrite one another.
                // Photos are scaled to at most 1500 pixels on the longer side and are also saved
                // to the device album.
                var file = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
                {
                    Directory = "ElroVo/temp_images/",
                    Name = $"{Guid.NewGuid()}.jpg",
                    MaxWidthHeight = 1500, //Up the quality a definition but keep app size ok
                    CompressionQuality = 100,
                    PhotoSize = PhotoSize.MaxWidthHeight,
                    SaveToAlbum = true
                });

                if (file == null)
                {
                    return;
                }

                var picture = new ClaimImage
                {
                    Path = file.Path
                };

                if (file != null)
                {
                    using (var ms = new MemoryStream())
                    {
                        file.GetStreamWithImageRotatedForExternalStorage().CopyTo(ms);

                        picture.FileBytes = ms.ToArray();
                    }
                }

                Claim.Images.Add(picture);

                ClaimImageList = new ObservableRangeCollection<ClaimImage>(Claim.Images);

                // As in Pickture, the file name goes into ADDPICTURE so that the required picture
                // field validates.
                SetFieldByKey("ADDPICTURE", new FileInfo(picture.Path).Name);
            }
            else
            {
                var goToSettings = await ShowPermissionsDialog(GetTranslationForKey("generic.photos.missingpermissions.label"), GetTranslationForKey("generic.photos.permissiondenied.label"));

                if (goToSettings)
                {
                    AppInfo.ShowSettingsUI();
                }
            }
        }

        //Hidden backdoor to help w/ Play Store submissions. Hidden here as we have direct access to the image collection
        private void BackdoorAddImage()
        {
            // The first nine calls return without effect, and every call from the tenth on adds
            // one more entry.
            _backdoorEnableCounter++;

            if (_backdoorEnableCounter < 10)
            {
                return;
            }

            // Adds only to ClaimImageList, not to Claim.Images, so the next rebuild of the list
            // from Claim.Images drops this entry.
            ClaimImageList.Add(new ClaimImage
            {
                Path = "puppy.jpg"
            });

            SetFieldByKey("ADDPICTURE", new FileInfo("puppy.jpg").Name);
        }

        private void ShowDraftOverlay()
        {
            // The title is set before the overlay is shown, so the header appears with the right
            // text.
            OverlayTitle = GetTranslationForKey("claimwizard.popup.claimactions.label");

            ShowOverlay(DraftOverlay);
        }

        private void ShowImageOverlay()
        {
            OverlayTitle = GetTranslationForKey("claimwizard.popup.selectpicture.label");

            ShowOverlay(ImageOverlay);
        }

        /// <summary>
        /// Builds both overlays with the shared menu template, taking their content from the
        /// current page's resources named ImageOverlay and DraftOverlay. Until this runs, both
        /// properties are null.
        /// </summary>
        protected override void SetupOverlays()
        {
            base.SetupOverlays();

            ImageOverlay = new Overlay { Template = new ControlTemplate(typeof(Talteto.Shared.Controls.Overlays.DefaultMenuOverlayTemplate)), Content = ResourceFinder.GetLocalResource<View>(CurrentPage, "ImageOverlay") };

            DraftOverlay = new Overlay { Template = new ControlTemplate(typeof(Talteto.Shared.Controls.Overlays.DefaultMenuOverlayTemplate)), Content = ResourceFinder.GetLocalResource<View>(CurrentPage, "DraftOverlay") };
        }
    }
}
