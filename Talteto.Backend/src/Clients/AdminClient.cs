/*
 * Wraps three Admin API calls, each passing a route from ApiRoutes.Admin, an optional body and the
 * context as a query parameter to ApiClientBase.SendAsync. Each call answers with a
 * UserProfileResult. The classes below map camelCase JSON names to properties with
 * Newtonsoft.Json. Every property is optional, and null properties are left out when serializing,
 * so an update with a null field omits that field from the body.
 */
namespace Talteto.Backend.Admin
{
    using System;
    using System.Net.Http;
    using System.Threading.Tasks;

    /// <summary>
    /// Client of the Admin API: the user's directory profile and photo. Routes, query names and
    /// bodies: ApiRoutes.Admin.
    /// </summary>
    public class AdminClient : ApiClientBase
    {
        /// <summary>
        /// Base address, timeout and handler go straight to ApiClientBase; this class keeps no
        /// state of its own.
        /// </summary>
        public AdminClient(Uri baseAddress, TimeSpan timeout, DelegatingHandler handler)
            : base(baseAddress, timeout, handler)
        {
        }

        /// <summary>
        /// Sends no body; the context is the only input.
        /// </summary>
        public Task<SwaggerResponse<UserProfileResult>> UserProfile_GetUserActiveDirectoryProfileAsync(string context) =>
            SendAsync<UserProfileResult>(ApiRoutes.Admin.UserProfile_GetUserActiveDirectoryProfile, null, Q("context", context));

        /// <summary>
        /// The photo is handed to SendAsync as a byte array; how it is encoded in the request is up
        /// to ApiClientBase.
        /// </summary>
        public Task<SwaggerResponse<UserProfileResult>> UserProfile_SetUserThumbnailPhotoAsync(byte[] thumbnailPhoto, string context) =>
            SendAsync<UserProfileResult>(ApiRoutes.Admin.UserProfile_SetUserThumbnailPhoto, thumbnailPhoto, Q("context", context));

        public Task<SwaggerResponse<UserProfileResult>> UserProfile_UpdateUserProfileAsync(UserProfileDataForUpdate data, string context) =>
            SendAsync<UserProfileResult>(ApiRoutes.Admin.UserProfile_UpdateUserProfile, data, Q("context", context));
    }

    /// <summary>The answer of the profile calls: the profile as it now stands.</summary>
    public class UserProfileResult
    {
        /// <summary>
        /// Result is null when the response has no "result" or it is null. Required.Default means
        /// neither case raises a deserialization error.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("result", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public UserActiveDirectoryProfile Result { get; set; }
    }

    /// <summary>The user's directory profile; ThumbnailPhoto is base64, ThumbnailPhotoType its MIME type.</summary>
    public class UserActiveDirectoryProfile
    {
        [Newtonsoft.Json.JsonProperty("email", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Email { get; set; }

        [Newtonsoft.Json.JsonProperty("firstName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FirstName { get; set; }

        [Newtonsoft.Json.JsonProperty("lastName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LastName { get; set; }

        /// <summary>
        /// Login is read but cannot be sent back, since UserProfileDataForUpdate has no such field.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("login", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Login { get; set; }

        [Newtonsoft.Json.JsonProperty("mobilePhoneNumber", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string MobilePhoneNumber { get; set; }

        [Newtonsoft.Json.JsonProperty("telephoneNumber", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TelephoneNumber { get; set; }

        [Newtonsoft.Json.JsonProperty("thumbnailPhoto", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ThumbnailPhoto { get; set; }

        [Newtonsoft.Json.JsonProperty("thumbnailPhotoType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ThumbnailPhotoType { get; set; }
    }

    /// <summary>The profile fields a user may change.</summary>
    public class UserProfileDataForUpdate
    {
        /// <summary>
        /// Mirrors the directory profile without login and photo; the photo changes only through
        /// UserProfile_SetUserThumbnailPhotoAsync.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("email", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Email { get; set; }

        [Newtonsoft.Json.JsonProperty("firstName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FirstName { get; set; }

        [Newtonsoft.Json.JsonProperty("lastName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LastName { get; set; }

        [Newtonsoft.Json.JsonProperty("mobilePhoneNumber", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string MobilePhoneNumber { get; set; }

        [Newtonsoft.Json.JsonProperty("telephoneNumber", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TelephoneNumber { get; set; }
    }
}
