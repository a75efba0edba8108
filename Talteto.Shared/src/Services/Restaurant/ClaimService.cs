/*
 * Reads customer claims from the weblog API and keeps them in the MonkeyCache file barrel. It also
 * writes claims back by creating or updating them, deleting drafts, or cancelling a claim on a
 * delivery line. GetClaims and GetClaim return a cached copy when it is fresh or when a refresh is
 * impossible offline. Otherwise they call GetClaimsFromRemote or GetClaimFromRemote, which add
 * reason, type, delivery and image URLs from other services to the mapped claims. SaveClaim and
 * UpdateClaim send the claim first, then pass a shared list of outcomes to UploadImages, so the
 * final status covers the claim call and each image upload. Cache keys include the context's
 * ClocKey, so one context's entries are not served to another.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Talteto.Backend.Weblog;
using Talteto.Models.Enums;
using Talteto.Models.Restaurant.Claims;
using Talteto.Models.Restaurant.Deliveries;
using Talteto.Shared.Helpers;
using Talteto.Shared.Interfaces;
using Talteto.Shared.Mappings;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Services.Restaurant.Interfaces;
using Talteto.Shared.Services.Shared.Interfaces;
using MonkeyCache.FileStore;

namespace Talteto.Shared.Services.Restaurant
{
    public class ClaimService : IClaimService
    {
        private readonly WeblogClient _weblogService;
        private readonly IClaimMasterDataService _claimMasterDataService;
        private readonly IConnectivityService _connectivityService;
        private readonly IDeliveryService _deliveryService;
        private readonly IProductService _productService;
        private readonly IFolderHelper _folderHelper;
        private readonly IErrorReportingService _errorReportingService;
        private readonly IContextService _contextService;
        private readonly IAnalyticsService _analyticsService;

        public ClaimService(
            WeblogClient weblogClient,
            IProductService productService,
            IDeliveryService deliveryService,
            IContextService contextService,
            IClaimMasterDataService claimMasterDataService,
            IConnectivityService connectivityService,
            IFolderHelper folderHelper,
            IErrorReportingService errorReportingService,
            IAnalyticsService analyticsService
        )
        {
            _weblogService = weblogClient;
            _deliveryService = deliveryService;
            _productService = productService;
            _claimMasterDataService = claimMasterDataService;
            _connectivityService = connectivityService;
            _folderHelper = folderHelper;
            _errorReportingService = errorReportingService;
            _contextService = contextService;
            _analyticsService = analyticsService;
        }

        public async Task<IEnumerable<Claim>> GetClaims(bool force = false)
        {
            // A ClocKey of 42 gives the key claims-42. GetClaim appends the id, as in claims-42-7,
            // so the list and single claims are stored under separate keys.
            var claimTag = $"claims-{_contextService.ClocKey}";

            // The cache is checked when an entry exists and no refresh is asked for, or when a
            // refresh is asked for but the device is offline. A forced refresh while online skips
            // this block and goes to the remote fetch below.
            if (Barrel.Current.Exists(key: claimTag) && !force || Barrel.Current.Exists(key: claimTag) && force && !_connectivityService.IsConnected)
            {
                if (!Barrel.Current.IsExpired(key: claimTag))
                {
                    return Barrel.Current.Get<IEnumerable<Claim>>(key: claimTag);
                }

                // An expired entry is removed so the check below sees no entry and fetches again
                // when online. Offline, the caller then gets an empty list rather than stale data.
                Barrel.Current.Empty(claimTag);
            }

            if (force || !Barrel.Current.Exists(key: claimTag))
            {
                if (_connectivityService.IsConnected)
                {
                    var remoteDeliveries = await GetClaimsFromRemote();

                    // Whatever the remote call returns, including an empty list, is stored for one
                    // day.
                    Barrel.Current.Add(key: claimTag, data: remoteDeliveries, expireIn: System.TimeSpan.FromDays(1));

                    return remoteDeliveries;
                }
            }

            // Reached only when offline with no usable cache entry.
            return new List<Claim>();
        }

        public async Task<Claim> GetClaim(int id, bool force = false)
        {
            var claimTag = $"claims-{_contextService.ClocKey}-{id}";

            // Uses the same cache rules as GetClaims, but each claim has its own key and fresh
            // entries live for 90 days.
            if (Barrel.Current.Exists(key: claimTag) && !force || Barrel.Current.Exists(key: claimTag) && force && !_connectivityService.IsConnected)
            {
                if (!Barrel.Current.IsExpired(key: claimTag))
                {
                    return Barrel.Current.Get<Claim>(key: claimTag);
                }

                Barrel.Current.Empty(claimTag);
            }

            if (force || !Barrel.Current.Exists(key: claimTag))
            {
                if (_connectivityService.IsConnected)
                {
                    var remoteDelivery = await GetClaimFromRemote(id);

                    // When the detail call returns null, GetClaimFromRemote gives a blank Claim,
                    // and that blank Claim is cached here too.
                    Barrel.Current.Add(key: claimTag, data: remoteDelivery, expireIn: System.TimeSpan.FromDays(90));

                    return remoteDelivery;
                }
            }

            // Offline with no usable entry, the caller gets a new, empty Claim rather than null.
            return new Claim();
        }

        /// <summary>
        /// Deletes the given version of a draft claim and returns true only when the API's
        /// ReturnClass reads SUCCESS in any letter case. Offline it returns false without calling
        /// the API.
        /// </summary>
        public async Task<bool> DeleteDraftClaim(int claimId, int versionId)
        {
            if (_connectivityService.IsConnected)
            {
                var response = await _weblogService.ConnectCustClaim_DeleteDraftCustClaimAsync(claimId, versionId);

                if (response?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() == "SUCCESS")
                {
                    return true;
                }

                // Any other outcome, including a null response or missing return info, is reported
                // under the method name with the API's ReturnText, which may itself be null.
                if (response?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() != "SUCCESS")
                {
                    _errorReportingService.ReportError(new ApiManagedException(response?.Result?.ApiReturnInfo?.ReturnText),
                        new Dictionary<string, string> { { "Method", "DeleteDraftClaim" } });
                }
            }

            return false;
        }

        /// <summary>
        /// Asks the API for a claim's image URLs for the given size and makes one ClaimImage per
        /// URL, in the returned order. Offline or on a null response the list is empty.
        /// </summary>
        public async Task<IEnumerable<ClaimImage>> GetClaimImageUrls(string size, int id)
        {
            var resultImages = new List<ClaimImage>();

            if (_connectivityService.IsConnected)
            {
                var responseSasIUrls = await _weblogService.ConnectCustClaim_GetCustClaimImageURLsAsync(size, id);
                if (responseSasIUrls != null)
                {
                    foreach (var url in responseSasIUrls.Result)
                    {
                        var claimImage = new ClaimImage
                        {
                            Path = url.SasUrl
                        };
                        resultImages.Add(claimImage);
                    }
                }
            }

            return resultImages;
        }

        /// <summary>
        /// Creates a claim in draft or open state and then uploads its local images to the new id.
        /// Offline it returns Failed without calling the API, and any exception along the way is
        /// reported and also yields Failed.
        /// </summary>
        public async Task<ServiceResult> SaveClaim(Claim claim, bool isDraft)
        {
            try
            {
                if (_connectivityService.IsConnected)
                {
                    // Holds one outcome for the create call, followed by one per image upload
                    // attempt.
                    var claimCreateResult = new List<bool>();

                    SwaggerResponse<ApiResponseOfCustClaim> responseStatus = null;

                    var claimInWrite = claim.ToCustClaimCreate();

                    if (isDraft)
                    {
                        responseStatus = await _weblogService.ConnectCustClaim_CreateCustClaimStateDraftAsync(claimInWrite);
                    }
                    else
                    {
                        responseStatus = await _weblogService.ConnectCustClaim_CreateCustClaimStateOpenAsync(claimInWrite);
                    }

                    if (responseStatus?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() == "SUCCESS")
                    {
                        claimCreateResult.Add(true);

                        // Images need the id the server assigned, so they are uploaded only when
                        // the response carries a CustClaimId.
                        if (responseStatus != null
                        && responseStatus.Result.ApiReturnObject.CustClaimId.HasValue)
                        {
                            var storedClaimId = responseStatus.Result.ApiReturnObject.CustClaimId.Value;

                            await UploadImages(claim, claimCreateResult, storedClaimId);
                        }
                    }
                    else
                    {
                        _errorReportingService.ReportError(new ApiManagedException(responseStatus?.Result?.ApiReturnInfo?.ReturnText),
                                    new Dictionary<string, string> { { "Method", "SaveClaim" } });
                        claimCreateResult.Add(false);
                    }

                    // All true gives CompletedSuccesfully, all false gives Failed, and a mix gives
                    // CompletedWithErrors. For example, a created claim with uploads of true and
                    // false yields [true, true, false], so CompletedWithErrors. A failed create
                    // adds a single false and no uploads, so Failed.
                    return new ServiceResult
                    {
                        Status = claimCreateResult.All(x => x == true) ? SynchronizationTaskStatus.CompletedSuccesfully :
                                claimCreateResult.All(x => x == false) ? SynchronizationTaskStatus.Failed : SynchronizationTaskStatus.CompletedWithErrors
                    };
                }

                return new ServiceResult{ Status = SynchronizationTaskStatus.Failed};
            }
            catch (System.Exception ex)
            {
                _errorReportingService.ReportError(ex);

                return new ServiceResult { Status = SynchronizationTaskStatus.Failed};
            }
        }

        /// <summary>
        /// Uploads each local image of a claim to the stored claim id and appends each attempt's
        /// outcome to the caller's list, which SaveClaim and UpdateClaim reduce to one status. A
        /// failure on one image is caught, recorded as false and reported, so later images are
        /// still tried.
        /// </summary>
        private async Task UploadImages(Claim claim, List<bool> claimCreateResult, int storedClaimId)
        {
            _folderHelper.GetLocalFilePath();

            if (_connectivityService.IsConnected
                && claim.Images != null)
            {
                foreach (var claimImage in claim.Images)
                {
                    try
                    {
                        // Paths starting with "http" (compared case-sensitively) are treated as
                        // already on the server and skipped, as are images without bytes. Neither
                        // case adds an entry to the list. A null Path throws here and is recorded
                        // as a failure by the catch below.
                        if (!claimImage.Path.StartsWith("http", System.StringComparison.Ordinal))
                        {
                            if (claimImage.FileBytes == null || claimImage.FileBytes.Length == 0)
                            {
                                continue;
                            }

                            // The image is sent as base64 text, and a path of photo.jpg gives the
                            // extension jpg.
                            var imageData = new ImageData
                            {
                                Base64Image = System.Convert.ToBase64String(claimImage.FileBytes),
                                Extension = Path.GetExtension(claimImage.Path).Replace(".", string.Empty)
                            };

                            var imageUploadResponse = await _weblogService.ConnectCustClaim_UploadCustClaimImageBase64Async(storedClaimId, imageData);

                            // Only HTTP status 200 counts as success, and a null response adds no
                            // entry.
                            if (imageUploadResponse != null)
                            {
                                var response = imageUploadResponse.StatusCode.Equals(200);
                                claimCreateResult.Add(response);
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        claimCreateResult.Add(false);
                        _errorReportingService.ReportError(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Updates an existing claim and, on success, uploads its local images to claim.ClaimId.
        /// The transfer mode sent is NO_TRANSFER for drafts and DIRECT_TRANSFER otherwise. The
        /// status follows the same all-true, all-false or mixed rule as SaveClaim, and on an
        /// exception the message is also returned in ErrorMessage.
        /// </summary>
        public async Task<ServiceResult> UpdateClaim(Claim claim, bool isDraft)
        {
            try
            {
                var claimCreateResult = new List<bool>();

                if (_connectivityService.IsConnected)
                {
                    SwaggerResponse<ApiResponseOfCustClaim> responseStatus = null;

                    var claimInWrite = claim.ToCustClaimUpdate();

                    if (isDraft)
                    {
                        responseStatus = await _weblogService.ConnectCustClaim_UpdateCustClaimAsync(claimInWrite, "NO_TRANSFER");
                    }
                    else
                    {
                        responseStatus = await _weblogService.ConnectCustClaim_UpdateCustClaimAsync(claimInWrite, "DIRECT_TRANSFER");
                    }

                    if (responseStatus?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() == "SUCCESS")
                    {
                        claimCreateResult.Add(true);

                        await UploadImages(claim, claimCreateResult, claim.ClaimId);
                    }
                    else
                    {
                        _errorReportingService.ReportError(new ApiManagedException(responseStatus?.Result?.ApiReturnInfo?.ReturnText),
                                    new Dictionary<string, string> { { "Method", "UpdateClaim" } });
                        claimCreateResult.Add(false);
                    }

                    return new ServiceResult
                    {
                        Status = claimCreateResult.All(x => x == true) ? SynchronizationTaskStatus.CompletedSuccesfully :
                                claimCreateResult.All(x => x == false) ? SynchronizationTaskStatus.Failed : SynchronizationTaskStatus.CompletedWithErrors
                    };
                }

                return new ServiceResult { Status = SynchronizationTaskStatus.Failed};
            }
            catch (System.Exception e)
            {
                _errorReportingService.ReportError(e);

                return new ServiceResult { Status = SynchronizationTaskStatus.Failed, ErrorMessage = e.Message};
            }
        }

        /// <summary>
        /// Cancels the claim for a delivery line id. It returns true only on a SUCCESS ReturnClass;
        /// any other outcome is reported and false returned. Offline it returns false without
        /// calling the API.
        /// </summary>
        public async Task<bool> CancelClaim(string distDeliLineId)
        {
            var result = false;

            if (_connectivityService.IsConnected)
            {
                var response = await _weblogService.ConnectCustClaim_CreateCancelCustClaimDeliLineAsync(distDeliLineId);

                if (response?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() == "SUCCESS")
                {
                    return true;
                }

                if (response?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() != "SUCCESS")
                {
                    _errorReportingService.ReportError(new ApiManagedException(response?.Result?.ApiReturnInfo?.ReturnText),
                        new Dictionary<string, string> { { "Method", "CancelClaim" } });
                }
            }

            return result;
        }

        /// <summary>
        /// Fetches the open-claims list, maps each entry to a Claim and looks up its reason,
        /// awaiting one claim at a time. A null response yields an empty list.
        /// </summary>
        private async Task<IEnumerable<Claim>> GetClaimsFromRemote()
        {
            var resultClaims = new List<Claim>();

            if (_connectivityService.IsConnected)
            {
                var responseStatus = await _weblogService.ConnectCustClaim_GetOpenCustClaimListAsync();
                if (responseStatus != null)
                {
                    foreach (var customerClaim in responseStatus.Result.CustClaims)
                    {
                        var claimItem = customerClaim.ToClaim();

                        // A missing reason id is looked up as 0, and a null lookup leaves the
                        // mapped Reason unchanged.
                        var claimReason = await _claimMasterDataService.GetClaimReason(customerClaim.CustClaimReasonId.GetValueOrDefault());
                        if (claimReason != null)
                        {
                            claimItem.Reason = claimReason;
                        }

                        resultClaims.Add(claimItem);
                    }
                }
            }

            return resultClaims;
        }

        /// <summary>
        /// Loads one claim with details and fills in its reason, type, matching delivery and image
        /// URLs, each only when found. A null response returns a blank Claim.
        /// </summary>
        private async Task<Claim> GetClaimFromRemote(int id)
        {
            var claim = new Claim();

            if (_connectivityService.IsConnected)
            {
                var claimWithDetails = await _weblogService.ConnectCustClaim_GetCustClaimWithDetailsByIdAsync(id);
                if (claimWithDetails != null)
                {
                    claim = claimWithDetails.Result.ToClaim();

                    var claimReason = await _claimMasterDataService.GetClaimReason(claimWithDetails.Result.CustClaimReasonId.GetValueOrDefault());
                    if (claimReason != null)
                    {
                        claim.Reason = claimReason;
                    }

                    var claimType = await _claimMasterDataService.GetClaimType(claimWithDetails.Result.CustClaimTypeId.GetValueOrDefault());

                    if (claimType != null)
                    {
                        claim.ClaimType = claimType;
                    }

                    if (claimWithDetails.Result.Su != null)
                    {
                        // Among the deliveries for the claim's Su key, the first whose DeliveryKey
                        // equals the claim's DistDeliKey is used. With no match, or no Su, the
                        // Delivery stays as mapped.
                        var matchingDelivery = (await _deliveryService.GetDeliveriesForProductClaim(claimWithDetails.Result.Su.SuKey)).FirstOrDefault(x => x.DeliveryKey == claimWithDetails.Result.DistDeliKey);
                        if (matchingDelivery != null)
                        {
                            claim.Delivery = matchingDelivery;
                        }
                    }

                    // Images are replaced with the URLs returned for size "l" and this claim's id.
                    claim.Images = (await GetClaimImageUrls("l", claim.ClaimId)).ToList();
                }
            }

            return claim;
        }
    }
}
