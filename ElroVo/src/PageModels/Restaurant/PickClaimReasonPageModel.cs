/*
 * Lets the user pick a reason for a claim whose type is already chosen. Init takes the Claim
 * passed in navigation and fills Reasons from its claim type's reason list. Picking a reason
 * writes it onto that same Claim object, drops the delivery unless the claim started from a
 * delivery, and resets the images. It then pushes the claim on to ClaimWizardCreatePageModel, so
 * the edits made here travel with it.
 */
using System.Linq;
using System.Windows.Input;
using ElroVo.PageModels;
using Talteto.Models.Restaurant.Claims;
using Talteto.Shared.Services.Restaurant.Interfaces;
using MvvmHelpers;
using Xamarin.Forms;

namespace ElroVo.PageModels.Restaurant
{
    public class PickClaimReasonPageModel : BasePageModel
    {
        private IClaimMasterDataService _claimMasterDataService;

        private Claim _claim;
        private ObservableRangeCollection<ClaimReason> _reasons;
        private ICommand _pickReasonCommand;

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

        public ObservableRangeCollection<ClaimReason> Reasons
        {
            get { return _reasons; }
            set
            {
                if (Equals(_reasons, value))
                {
                    return;
                }
                _reasons = value;
                RaisePropertyChanged(nameof(HasData));
                RaisePropertyChanged(nameof(Reasons));
            }
        }

        /// <summary>
        /// Relies on Reasons never being null; the constructor assigns an empty collection before
        /// any binding can read it.
        /// </summary>
        public bool HasData => Reasons.Any();

        public ICommand PickReasonCommand
        {
            get { return _pickReasonCommand; }
            set
            {
                if (Equals(_pickReasonCommand, value))
                {
                    return;
                }
                _pickReasonCommand = value;
                RaisePropertyChanged(nameof(PickReasonCommand));
            }
        }


        public PickClaimReasonPageModel(IClaimMasterDataService claimMasterDataService)
        {
            _claimMasterDataService = claimMasterDataService;

            Reasons = new ObservableRangeCollection<ClaimReason>();

            // Claim is only set in Init, so the command expects Init to have received a Claim
            // first; a null selection returns without touching the claim.
            PickReasonCommand = new Command<ClaimReason>(async (x) =>
            {
                if (x == null)
                {
                    return;
                }
                // ReasonId is nullable and its Value is read directly, so the picked reason is
                // expected to carry an id.
                Claim.ClaimReasonId = x.ReasonId.Value;
                Claim.Reason = x;
                _trackerService.TrackEvent("claim form", "choose claim type", $"{x.ReasonId} - {x.ReasonKey}");

                // in case of product claim from claim overview, we want to cancel the chosen delivery
                if (!Claim.OriginatedFromDelivery)
                {
                    Claim.Delivery = null;
                }

                // wipe out leftover images in a fresh claim
                Claim.Images = new System.Collections.Generic.List<Talteto.Models.Restaurant.Claims.ClaimImage>();

                await PushPageModel<ClaimWizardCreatePageModel>(Claim);
            });
        }

        public override void Init(object initData)
        {
            base.Init(initData);

            if (initData != null)
            {
                // Init data of any other type is ignored, which leaves Reasons empty and HasData
                // false.
                if (initData is Claim)
                {
                    Claim = initData as Claim;
                    // ReplaceRange changes the existing collection in place, so the Reasons setter
                    // does not run and HasData has to be raised by hand on the next line.
                    Reasons.ReplaceRange(Claim.ClaimType.ClaimReasons);
                    RaisePropertyChanged(nameof(HasData));
                }
            }
        }
    }
}
