// Stands in for ADAL (Microsoft.IdentityModel.Clients.ActiveDirectory): the members that Talteto.Shared.Droid's
// Authenticator and Talteto.Shared/ElroVo call. Interactive sign-in asks the user name on the text screen and
// posts it to `{authority}/oauth2/token` (form fields username, resource, client_id) of the backend
// stand-in; tokens are kept in one cache shared by every AuthenticationContext, in a file of the data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms.Platform.Android;

namespace Microsoft.IdentityModel.Clients.ActiveDirectory
{
    public static class AdalError
    {
        public const string AuthenticationCanceled = "authentication_canceled";
        public const string FailedToAcquireTokenSilently = "failed_to_acquire_token_silently";
        public const string UserInteractionRequired = "user_interaction_required";
        public const string ServiceReturnedError = "service_returned_error";
    }

    public class AdalException : Exception
    {
        public AdalException(string errorCode, string message) : base(message) { ErrorCode = errorCode; }
        public string ErrorCode { get; }
    }

    public class AdalSilentTokenAcquisitionException : AdalException
    {
        public AdalSilentTokenAcquisitionException() : base(AdalError.FailedToAcquireTokenSilently, "Failed to get a token silently; call AcquireTokenAsync.") { }
    }

    public enum UserIdentifierType { UniqueId, OptionalDisplayableId, RequiredDisplayableId }

    public sealed class UserIdentifier
    {
        public UserIdentifier(string id, UserIdentifierType type) { Id = id; Type = type; }
        public string Id { get; }
        public UserIdentifierType Type { get; }
        public static UserIdentifier AnyUser { get; } = new UserIdentifier(null, UserIdentifierType.UniqueId);
    }

    public interface IPlatformParameters { }

    public class PlatformParameters : IPlatformParameters
    {
        public PlatformParameters(Android.App.Activity callerActivity) { CallerActivity = callerActivity; }
        public Android.App.Activity CallerActivity { get; }
    }

    public sealed class UserInfo
    {
        public string UniqueId { get; internal set; }
        public string DisplayableId { get; internal set; }
        public string GivenName { get; internal set; }
        public string FamilyName { get; internal set; }
    }

    public sealed class AuthenticationResult
    {
        internal AuthenticationResult(TokenCacheItem item)
        {
            AccessToken = item.AccessToken; ExpiresOn = item.ExpiresOn; TenantId = item.TenantId;
            UserInfo = new UserInfo { UniqueId = item.UniqueId, DisplayableId = item.DisplayableId, GivenName = item.GivenName, FamilyName = item.FamilyName };
        }
        public string AccessToken { get; }
        /// <summary>
        /// The token type is always "Bearer" here, whereas ADAL reports the type that the token
        /// service returned.
        /// </summary>
        public string AccessTokenType => "Bearer";
        public DateTimeOffset ExpiresOn { get; }
        public string TenantId { get; }
        public UserInfo UserInfo { get; }
        public string CreateAuthorizationHeader() => "Bearer " + AccessToken;
    }

    [JsonObject(MemberSerialization.Fields)]
    public sealed class TokenCacheItem
    {
        public string Authority { get; internal set; }
        public string Resource { get; internal set; }
        public string ClientId { get; internal set; }
        public string UniqueId { get; internal set; }
        public string DisplayableId { get; internal set; }
        public string GivenName { get; internal set; }
        public string FamilyName { get; internal set; }
        public string TenantId { get; internal set; }
        public string AccessToken { get; internal set; }
        public DateTimeOffset ExpiresOn { get; internal set; }
    }

    /// <summary>Kept in a file of the data folder, as the device keeps ADAL's cache across app starts.</summary>
    public class TokenCache
    {
        List<TokenCacheItem> _list;
        List<TokenCacheItem> _items => _list ?? (_list = File.Exists(FilePath) ? JsonConvert.DeserializeObject<List<TokenCacheItem>>(File.ReadAllText(FilePath)) : new List<TokenCacheItem>());
        static string FilePath => Path.Combine(HeadlessHost.DataDirectory, "adal", "tokencache.json");
        public static TokenCache DefaultShared { get; } = new TokenCache();
        public IEnumerable<TokenCacheItem> ReadItems() { lock (this) return _items.ToList(); }
        public void Clear() { lock (this) { _items.Clear(); Save(); } }
        public void DeleteItem(TokenCacheItem item) { lock (this) { _items.Remove(item); Save(); } }
        internal void Store(TokenCacheItem item)
        {
            lock (this)
            {
                // Items are matched without the client id, so a token that another client obtained
                // for the same authority, resource and user is replaced. ADAL's cache keys include
                // the client id.
                _items.RemoveAll(i => i.Authority == item.Authority && i.Resource == item.Resource && i.UniqueId == item.UniqueId);
                _items.Add(item);
                Save();
            }
        }
        void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(_items));
        }
    }

    public class AuthenticationContext
    {
        static readonly HttpClient Http = new HttpClient();

        public AuthenticationContext(string authority) : this(authority, TokenCache.DefaultShared) { }
        public AuthenticationContext(string authority, TokenCache tokenCache)
        {
            Authority = (authority ?? throw new ArgumentNullException(nameof(authority))).TrimEnd('/');
            TokenCache = tokenCache;
        }

        public string Authority { get; }
        public TokenCache TokenCache { get; }

        public Task<AuthenticationResult> AcquireTokenSilentAsync(string resource, string clientId) => AcquireTokenSilentAsync(resource, clientId, UserIdentifier.AnyUser);

        /// <summary>
        /// A cached, unexpired token for the resource; else, for a user already signed in here, a new
        /// token for the resource without asking. No cached user: AdalSilentTokenAcquisitionException.
        /// </summary>
        public async Task<AuthenticationResult> AcquireTokenSilentAsync(string resource, string clientId, UserIdentifier userId)
        {
            // The silent lookup ignores clientId as well, so a token cached for any client can be
            // returned.
            var mine = TokenCache.ReadItems().Where(i => i.Authority == Authority && Matches(i, userId)).OrderByDescending(i => i.ExpiresOn).ToList();
            var hit = mine.FirstOrDefault(i => i.Resource == resource && i.ExpiresOn > DateTimeOffset.UtcNow.AddMinutes(5));
            if (hit != null) return new AuthenticationResult(hit);
            var user = mine.FirstOrDefault();
            if (user == null) throw new AdalSilentTokenAcquisitionException();
            // ADAL redeems a cached refresh token here. This stub instead posts the cached user
            // name to the token endpoint again, and any AdalException from that, network errors
            // included, becomes AdalSilentTokenAcquisitionException.
            try { return await RequestTokenAsync(user.DisplayableId, resource, clientId).ConfigureAwait(false); }
            catch (AdalException) { throw new AdalSilentTokenAcquisitionException(); }
        }

        /// <summary>Interactive sign-in: the user name is asked on the screen; an empty answer cancels.</summary>
        public async Task<AuthenticationResult> AcquireTokenAsync(string resource, string clientId, Uri redirectUri, IPlatformParameters parameters, UserIdentifier userId)
        {
            // redirectUri and parameters are not used. ADAL opens its sign-in page from the caller
            // activity and returns through the redirect URI.
            var hint = string.IsNullOrEmpty(userId?.Id) ? "" : $" (suggested: {userId.Id})";
            var answer = await TextScreen.Start().AskAsync($"Sign in to {Authority}: user name{hint}; an empty answer cancels");
            if (string.IsNullOrWhiteSpace(answer)) throw new AdalException(AdalError.AuthenticationCanceled, "User canceled authentication.");
            if (userId?.Type == UserIdentifierType.RequiredDisplayableId && !string.Equals(answer.Trim(), userId.Id, StringComparison.OrdinalIgnoreCase))
                throw new AdalException("user_mismatch", $"User '{answer.Trim()}' signed in, '{userId.Id}' was required.");
            return await RequestTokenAsync(answer.Trim(), resource, clientId).ConfigureAwait(false);
        }

        static bool Matches(TokenCacheItem item, UserIdentifier userId) =>
            string.IsNullOrEmpty(userId?.Id) || userId.Type == UserIdentifierType.UniqueId
                ? string.IsNullOrEmpty(userId?.Id) || item.UniqueId == userId.Id
                : string.Equals(item.DisplayableId, userId.Id, StringComparison.OrdinalIgnoreCase);

        async Task<AuthenticationResult> RequestTokenAsync(string username, string resource, string clientId)
        {
            HttpResponseMessage response;
            try
            {
                response = await Http.PostAsync(Authority + "/oauth2/token", new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    ["username"] = username, ["resource"] = resource, ["client_id"] = clientId,
                })).ConfigureAwait(false);
            }
            catch (HttpRequestException ex) { throw new AdalException("network_not_available", ex.Message); }
            var body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            if ((int)response.StatusCode != 200)
                throw new AdalException(AdalError.ServiceReturnedError, $"The token service answered {(int)response.StatusCode}: {body}");
            var json = JObject.Parse(body);
            var item = new TokenCacheItem
            {
                Authority = Authority, Resource = resource, ClientId = clientId,
                AccessToken = (string)json["access_token"],
                ExpiresOn = DateTimeOffset.UtcNow.AddSeconds((double?)json["expires_in"] ?? 3600),
                UniqueId = (string)json["unique_id"], DisplayableId = (string)json["displayable_id"] ?? username,
                GivenName = (string)json["given_name"], FamilyName = (string)json["family_name"],
                TenantId = new Uri(Authority).AbsolutePath.Trim('/'),
            };
            TokenCache.Store(item);
            return new AuthenticationResult(item);
        }
    }
}
