/*
 * Lets the user pick the type of a new claim. Init takes the Claim passed in navigation and lists
 * the claim types of its claim character. Picking a type stores it on the Claim, drops the
 * delivery unless the claim came from a delivery, clears any images, and then routes the claim
 * onward. Product claims go to PickClaimReasonPageModel to choose a reason, and every other claim
 * goes straight to ClaimWizardCreatePageModel.
 */
using System.Linq;
using System.Windows.Input;
using Talteto.Models.Restaurant.Claims;
using Talteto.Shared.Services.Restaurant.Interfaces;
using MvvmHelpers;
using Xamarin.Forms;

namespace ElroVo.PageModels.Restaurant
{
    public class PickClaimTypePageModel : BasePageModel
    {
        private IClaimMasterDataService _claimMasterDataService;

        private Claim _claim;
        private ObservableRangeCollection<ClaimType> _claimTypes;
        private ICommand _pickTypeCommand;

        public Claim Claim
        {
            get { return _claim; }
            set
            {
                if (Equals(_claim, value))
                {
                    return;
                }
                _claim = value;
                RaisePropertyChanged(nameof(Claim));
            }
        }

        public ObservableRangeCollection<ClaimType> ClaimTypes
        {
            get { return _claimTypes; }
            set
            {
                if (Equals(_claimTypes, value))
                {
                    return;
                }
                _claimTypes = value;
                RaisePropertyChanged(nameof(HasData));
                RaisePropertyChanged(nameof(ClaimTypes));
            }
        }

        /// <summary>
        /// Safe to evaluate from construction on, because the constructor assigns an empty
        /// collection before anything reads it.
        /// </summary>
        public bool HasData => ClaimTypes.Any();

        public ICommand PickTypeCommand
        {
            get { return _pickTypeCommand; }
            set
            {
                if (Equals(_pickTypeCommand, value))
                {
                    return;
                }
                _pickTypeCommand = value;
                RaisePropertyChanged(nameof(PickTypeCommand));
            }
        }

        public PickClaimTypePageModel(IClaimMasterDataService claimMasterDataService)
        {
            _claimMasterDataService = claimMasterDataService;

            ClaimTypes = new ObservableRangeCollection<ClaimType>();

            // Expects Claim to have been set by Init before the user can pick; a null selection
            // does nothing.
            PickTypeCommand = new Command<ClaimType>(async (x) =>
            {
                if (x == null)
                {
                    return;
                }
                Claim.ClaimTypeId = x.TypeId;
                // ClaimType must be set before navigating, because the reason page builds its list
                // from Claim.ClaimType.ClaimReasons.
                Claim.ClaimType = x;
                _trackerService.TrackEvent("claim form", "choose claim type", $"{x.TypeId} - {x.TypeKey}");

                // in case of product claim from claim overview, we want to cancel the chosen delivery
                if (!Claim.OriginatedFromDelivery)
                {
                    Claim.Delivery = null;
                }

                // wipe out leftover images in a fresh claim
                Claim.Images = new System.Collections.Generic.List<Talteto.Models.Restaurant.Claims.ClaimImage>();

                // For a product claim the reason step comes next. For any other claim that step is
                // skipped, and ClaimReasonId is left as this page found it.
                if (Claim.IsProductClaim)
                {
                    await PushPageModel<PickClaimReasonPageModel>(Claim);
                }
                else
                {
                    await PushPageModel<ClaimWizardCreatePageModel>(Claim);
                }

            });
        }

        public override void Init(object initData)
        {
            base.Init(initData);

            if (initData != null)
            {
                if (initData is Claim)
                {
                    Claim = initData as Claim;
                    // ReplaceRange fills the existing collection in place, so the ClaimTypes
                    // setter does not fire and HasData is raised explicitly on the next line.
                    ClaimTypes.ReplaceRange(Claim.ClaimCharacter.ClaimTypes);
                    RaisePropertyChanged(nameof(HasData));
                }
            }
        }
    }
}
