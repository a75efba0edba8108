/*
 * Loads the claim characters from the claim master-data service when the page is initialised,
 * keeps them in one list, and exposes flags that tell the view whether a service-claim or a
 * product-claim character exists. Each of the two create commands first checks connectivity, then
 * finds its character in that list by a case-insensitive key, builds a Claim from it, tracks an
 * event and pushes the next page with the claim as init data. The commands read the same list as
 * the flags, so until loading finishes they find no match and do nothing. Init is async void, so
 * its caller does not wait for the load.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using System.Threading.Tasks;
using System.Collections.Generic;
using Talteto.Models.Restaurant.Claims;
using Talteto.Shared.Services.Restaurant.Interfaces;
using System.Linq;

namespace ElroVo.PageModels.Restaurant
{
    public class CreateClaimPageModel : BasePageModel
    {
        #region Services
        private IClaimMasterDataService _claimMasterDataService;
        #endregion

        #region Commands
        private ICommand createServiceClaimCommand;
        public ICommand CreateServiceClaimCommand
        {
            get => createServiceClaimCommand;
            set
            {
                if (Equals(createServiceClaimCommand, value))
                    return;

                createServiceClaimCommand = value;
                RaisePropertyChanged("CreateServiceClaimCommand");
            }
        }

        private ICommand createProductClaimCommand;
        public ICommand CreateProductClaimCommand
        {
            get => createProductClaimCommand;
            set
            {
                if (Equals(createProductClaimCommand, value))
                    return;

                createProductClaimCommand = value;
                RaisePropertyChanged("CreateProductClaimCommand");
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Starts empty so the flags are false and the commands do nothing before the load; the
        /// load replaces the whole list rather than adding to it.
        /// </summary>
        List<ClaimCharacter> _customClaimCharacters = new List<ClaimCharacter>();
        public bool HasData
        {
            // True when either kind of claim can be created, for example when only a "prodclaim"
            // character came back.
            get { return HasServiceClaim || HasProductClaim; }
        }

        public bool HasServiceClaim
        {
            get
            {
                // Keys are lower-cased before comparing, so "ServiceClaim" and "SERVICECLAIM" both
                // match; the first match wins if the key repeats.
                return _customClaimCharacters
                        .FirstOrDefault(y => y.CharacterKey.ToLowerInvariant() == "serviceclaim") != null;
            }
        }

        public bool HasProductClaim
        {
            get
            {
                return _customClaimCharacters
                    .FirstOrDefault(y => y.CharacterKey.ToLowerInvariant() == "prodclaim") != null;
            }
        }
        #endregion

        #region Constructors;
        public CreateClaimPageModel(IClaimMasterDataService claimMasterDataService)
        {
            BackCommand = new Command(async (x) =>
            {
                await PopPageModel(null, true);
            });
            _claimMasterDataService = claimMasterDataService;

            CreateServiceClaimCommand = new Command(async (x) =>
            {
                if (!IsConnected)
                {
                    await ShowOfflineMessage();
                    return;
                }

                var serviceClaimCharacter = _customClaimCharacters
                    .FirstOrDefault(y => y.CharacterKey.ToLowerInvariant() == "serviceclaim");
                // With no matching character, or one without claim types, the command does nothing.
                if (serviceClaimCharacter != null && serviceClaimCharacter.ClaimTypes.Any())
                {
                    // A service claim is pre-filled with the first claim type of the character and
                    // that type's id, so the next page starts from a chosen type.
                    var claim = new Claim
                    {
                        AssignToDelivery = serviceClaimCharacter.AssignToDelivery,
                        ClaimType = serviceClaimCharacter.ClaimTypes.FirstOrDefault(),
                        ClaimTypeId = serviceClaimCharacter.ClaimTypes.FirstOrDefault().TypeId,
                        CharacterKey = serviceClaimCharacter.CharacterKey
                    };
                    
                    _trackerService.TrackEvent("claim form", "choose claim character", "service claim");

                    // The service flow goes on to picking a reason, with the new claim as init
                    // data.
                    await PushPageModel<PickClaimReasonPageModel>(claim);
                }
            });

            CreateProductClaimCommand = new Command(async (x) =>
            {
                if (!IsConnected)
                {
                    await ShowOfflineMessage();
                    return;
                }

                var productClaimCharacter = _customClaimCharacters
                    .FirstOrDefault(y => y.CharacterKey.ToLowerInvariant() == "prodclaim");

                if (productClaimCharacter != null)
                {
                    // Unlike the service claim, a product claim carries the whole character and no
                    // claim type yet.
                    var claim = new Claim
                    {
                        AssignToDelivery = productClaimCharacter.AssignToDelivery,
                        ClaimCharacter = productClaimCharacter,
                        CharacterKey = productClaimCharacter.CharacterKey
                    };

                    _trackerService.TrackEvent("claim form", "choose claim character", "product claim");

                    // The product flow goes on to picking a product instead of a reason.
                    await PushPageModel<PickClaimProductPageModel>(claim);
                }
            });
        }
        #endregion

        #region Life Cycle
        public async override void Init(object initData)
        {
            base.Init(initData);

            await LoadCustomClaimCharaters();
        }
        #endregion

        #region Methods
        public async Task LoadCustomClaimCharaters()
        {
            try
            {
                IsBusy = true;
                _customClaimCharacters = await _claimMasterDataService.GetClaimCharacters();
                // The three flags are computed from the list and have no setters, so bindings only
                // re-read them when change is raised here after the list is replaced.
                RaisePropertyChanged("HasProductClaim");
                RaisePropertyChanged("HasServiceClaim");
                RaisePropertyChanged("HasData");
            }
            catch (Exception ex)
            {
                // On failure the error is reported and the list keeps its earlier contents;
                // finally clears the busy state in both cases.
                _errorReportingService.ReportError(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }
        #endregion
    }
}
