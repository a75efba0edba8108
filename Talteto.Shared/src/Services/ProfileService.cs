/*
 * Reads and updates the user's profile through the admin backend. Every backend call carries the
 * current context as the Base64 form of its UTF-8 JSON, and no call is made when there is no
 * context. GetProfileInfo caches the fetched profile in the MonkeyCache barrel for one day, keyed
 * by app identifier and user id. The save methods only talk to the backend and never touch that
 * cache. Fetch and picture failures are sent to the error service and show up as null or false.
 */
namespace Talteto.Shared.Services
{
    using System;
    using System.Threading.Tasks;
    using System.Linq;
    using Talteto.Backend.Admin;
    using System.Text;
    using Talteto.Models.Shared.Profile;
    using Talteto.Shared.Mappings;
    using Talteto.Shared.Services.Interfaces;
    using MonkeyCache.FileStore;
    using Talteto.Models.Shared.Contexts;
    using Talteto.Shared.Services.Shared.Interfaces;
    using Newtonsoft.Json;
    using Talteto.Shared.Interfaces;

    /// <summary>
    /// Profile service implementation
    /// </summary>
    public class ProfileService : IProfileService
    {
        private readonly AdminClient _adminClient;
        private readonly IErrorReportingService _errorReportingService;
        private readonly IConnectivityService _connectivityService;
        private readonly IAnalyticsService _analyticsService;
        private readonly ITaltetoEnvironment _environment;
        private readonly IContextService _contextService;

        /// <summary>
        /// Creates the profile service
        /// </summary>
        /// <param name="adminClient">The admin client</param>
        /// <param name="errorReportingService">The error reporting service</param>
        /// <param name="connectivityService">The connectivity service</param>
        /// <param name="analyticsService">The analytics service</param>
        public ProfileService(AdminClient adminClient, IErrorReportingService errorReportingService, IConnectivityService connectivityService, IContextService contextService, IAnalyticsService analyticsService, ITaltetoEnvironment environment)
        {
            _adminClient = adminClient;
            _errorReportingService = errorReportingService;
            _connectivityService = connectivityService;
            _contextService = contextService;
            _analyticsService = analyticsService;
            _environment = environment;
        }

        /// <summary>
        /// Gets current user's profile
        /// </summary>
        /// <param name="refreshFromOnline">
        /// Should the profile info be refreshed from Active Directory.
        /// Defaults to 'false' to avoid unnecessary calls to the server.
        /// </param>
        /// <returns></returns>
        public async Task<ProfileData> GetProfileInfo(bool refreshFromOnline)
        {
            // Including the user id keeps the cached profiles of different users on the same
            // device apart.
            var profileDataTag = $"user-profile-data-{_environment.ContextNativeAppIdentifier}-{Settings.UserId}";
            // The cache is used when no refresh is requested, or when one is requested while
            // offline. An expired entry is removed and the code falls through to fetch.
            if ((Barrel.Current.Exists(profileDataTag) && !refreshFromOnline)
                || (Barrel.Current.Exists(profileDataTag) && refreshFromOnline && !_connectivityService.IsConnected))
            {
                if (!Barrel.Current.IsExpired(profileDataTag))
                {
                    return Barrel.Current.Get<ProfileData>(profileDataTag);
                }

                Barrel.Current.Empty(profileDataTag);
            }

            // When a refresh is requested while online, the cache is skipped entirely. If the
            // fetch then gives null, null is returned even though a cached profile may still
            // exist.
            if (refreshFromOnline || !Barrel.Current.Exists(profileDataTag))
            {
                if (_connectivityService.IsConnected)
                {
                    var profileData = await GetProfileFromRemote();
                    if (profileData != null)
                    {
                        // A null profile is never cached, so the next call tries the backend
                        // again.
                        Barrel.Current.Add(profileDataTag, profileData, TimeSpan.FromDays(1));

                        return profileData;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Store the user's profile in AAD
        /// </summary>
        /// <param name="profileData"></param>
        /// <returns>
        /// The profile that with updated state returned by remote. Return null if the
        /// update fails for any reason.
        /// </returns>
        public async Task<ProfileData> SaveProfileInfo(ProfileData profileData)
        {
            var providerCredentials = _contextService.GetCurrentContext();
            // Needs both a context and a profile; otherwise it returns null without calling the
            // backend.
            if (providerCredentials != null && profileData != null)
            {
                var jsonContext = JsonConvert.SerializeObject(providerCredentials);
                // The backend receives this Base64 string, not the context object; the same
                // encoding is repeated in each method below.
                var context = Convert.ToBase64String(Encoding.UTF8.GetBytes(jsonContext));

                var dataForUpdate = profileData.ToUpdateData();
                // This method has no try/catch, so client exceptions reach the caller, unlike the
                // picture and fetch methods. The returned profile is not written to the barrel, so
                // GetProfileInfo(false) can still return the older copy for up to a day.
                var result = await this._adminClient.UserProfile_UpdateUserProfileAsync(dataForUpdate, context);

                if (result != null && result.Result != null && result.Result.Result != null)
                {
                    return result.Result.Result.ToProfileData();
                }
            }

            return null;
        }

        /// <summary>
        /// Saves a user's profile picture in AAD
        /// </summary>
        /// <param name="imagePath"></param>
        /// <returns>Boolean of success or failure</returns>
        public async Task<bool> SaveProfilePicture(string imagePath)
        {
            try
            {
                var providerCredentials = _contextService.GetCurrentContext();
                if (providerCredentials != null)
                {
                    var jsonContext = JsonConvert.SerializeObject(providerCredentials);
                    var context = Convert.ToBase64String(Encoding.UTF8.GetBytes(jsonContext));

                    // The whole file is read into memory; a missing or unreadable path throws, and
                    // the catch below reports it and returns false.
                    byte[] rawBytes = System.IO.File.ReadAllBytes(imagePath);

                    var result = await this._adminClient.UserProfile_SetUserThumbnailPhotoAsync(rawBytes, context);
                    // Success only needs a non-null inner result. A null response throws on
                    // result.Result and ends in the catch.
                    if (result.Result?.Result != null)
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (Exception e)
            {
                _errorReportingService.ReportError(e);
                return false;
            }
        }

        /// <summary>
        /// Works like the path overload but takes the bytes directly and checks every level of the
        /// response for null.
        /// </summary>
        public async Task<bool> SaveProfilePicture(byte[] imageBytes)
        {
            try
            {
                var providerCredentials = _contextService.GetCurrentContext();
                if (providerCredentials != null)
                {
                    var jsonContext = JsonConvert.SerializeObject(providerCredentials);
                    var context = Convert.ToBase64String(Encoding.UTF8.GetBytes(jsonContext));

                    var result = await this._adminClient.UserProfile_SetUserThumbnailPhotoAsync(imageBytes, context);
                    if (result != null && result.Result != null && result.Result.Result != null)
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (Exception e)
            {
                _errorReportingService.ReportError(e);
                return false;
            }
        }

        /// <summary>
        /// Gets the user's profile from AAD
        /// </summary>
        /// <returns></returns>
        private async Task<ProfileData> GetProfileFromRemote()
        {
            // Any exception is reported and turned into null, so GetProfileInfo treats a failed
            // fetch like missing data and caches nothing.
            try
            {
                var providerCredentials = _contextService.GetCurrentContext();
                if (providerCredentials != null)
                {
                    var jsonContext = JsonConvert.SerializeObject(providerCredentials);
                    var context = Convert.ToBase64String(Encoding.UTF8.GetBytes(jsonContext));

                    var result = await this._adminClient.UserProfile_GetUserActiveDirectoryProfileAsync(context);
                    if (result != null && result.Result != null && result.Result.Result != null)
                    {
                        return result.Result.Result.ToProfileData();
                    }
                }

                return null;
            }
            catch (Exception e)
            {
                _errorReportingService.ReportError(e);
                return null;
            }
        }
    }
}
