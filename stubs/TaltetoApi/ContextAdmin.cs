// Stands in for the Talteto Context API (restaurants, privileges, released app versions) and the
// Admin API (user profile and photo).
using System.Text;
using Talteto.Backend;
using Talteto.Backend.Admin;
using Talteto.Backend.Context;

namespace TaltetoApi
{
    public partial class Api
    {
        public void MapContext()
        {
            // The user's restaurants as TaltetoContext {contextClass, contextData}.
            Route("context", ApiRoutes.Context.Context_GetContext, c =>
            {
                var displayId = c.S("displayId");
                if (!string.IsNullOrEmpty(displayId) && !displayId.Equals(c.User.UserName, StringComparison.OrdinalIgnoreCase))
                    return new Reply(403, new { error = "displayId is not the signed-in user" });
                return c.User.Restaurants.Select(_store.Restaurant).Where(r => r != null).Select(r => new TaltetoContext
                {
                    ContextClass = r.ContextClass,
                    ContextData = new ContextData
                    {
                        ClocKey = r.ClocKey, CustKey = r.CustKey, LdeKey = r.LdeKey, DistKey = r.DistKey, DcKey = r.DcKey,
                        SuppKey = r.SuppKey, LongDescr = r.LongDescr, TimeZone = r.TimeZone, Locale = r.Locale,
                        ApplKey = c.S("applKey"), EnvKey = c.S("envKey"), AuthKey = r.CustKey
                    }
                }).ToList();
            }, needsRestaurant: false);

            // The privileges the user holds in the restaurant of the TaltetoContext header.
            Route("context", ApiRoutes.Context.Authorization_GetAuthCtx, c => new AuthCtx { Privileges = List(c.Rest.Privileges) });

            // Releases of an app: deployKey "WE" carries the newest version as ReleaseKey ("2.0.0");
            // deployKey "{ldeKey}.{custKey}" says whether the app is out for that store ("Y"/"N").
            Route("context", ApiRoutes.Context.ReleasedObject_GetContext, c => _store.Seed.Releases
                .Where(r => string.Equals(r.ApplKey, c.S("applKey"), StringComparison.OrdinalIgnoreCase)
                    && string.Equals(r.DeployKey, c.S("deployKey"), StringComparison.OrdinalIgnoreCase)
                    && (string.IsNullOrEmpty(c.S("appState")) || string.Equals(r.AppState, c.S("appState"), StringComparison.OrdinalIgnoreCase)))
                .Select(r => new ReleasedObject { ReleaseKey = r.ReleaseKey })
                .ToList(), needsRestaurant: false);
        }

        public void MapAdmin()
        {
            Route("admin", ApiRoutes.Admin.UserProfile_GetUserActiveDirectoryProfile, c => new UserProfileResult { Result = Profile(c.User) }, needsRestaurant: false);

            Route("admin", ApiRoutes.Admin.UserProfile_UpdateUserProfile, c =>
            {
                var update = c.Body<UserProfileDataForUpdate>();
                if (update == null) return new Reply(400, new { error = "no profile in the body" });
                var u = c.User;
                u.Email = update.Email ?? u.Email;
                u.GivenName = update.FirstName ?? u.GivenName;
                u.FamilyName = update.LastName ?? u.FamilyName;
                u.Mobile = update.MobilePhoneNumber ?? u.Mobile;
                u.Phone = update.TelephoneNumber ?? u.Phone;
                return new UserProfileResult { Result = Profile(u) };
            }, needsRestaurant: false);

            // The photo comes as a JSON string of the base64 of its bytes (raw bytes are taken too).
            Route("admin", ApiRoutes.Admin.UserProfile_SetUserThumbnailPhoto, c =>
            {
                var text = c.BodyText?.Trim() ?? "";
                byte[] bytes;
                if (text.StartsWith("\"")) bytes = Convert.FromBase64String(Newtonsoft.Json.JsonConvert.DeserializeObject<string>(text));
                else bytes = c.BodyBytes ?? new byte[0];
                if (bytes.Length == 0) return new Reply(400, new { error = "no photo" });
                c.User.ThumbnailPhoto = Convert.ToBase64String(bytes);
                return new UserProfileResult { Result = Profile(c.User) };
            }, needsRestaurant: false);
        }

        private static UserActiveDirectoryProfile Profile(User u) => new UserActiveDirectoryProfile
        {
            Email = u.Email,
            FirstName = u.GivenName,
            LastName = u.FamilyName,
            Login = u.UserName,
            MobilePhoneNumber = u.Mobile,
            TelephoneNumber = u.Phone,
            ThumbnailPhoto = u.ThumbnailPhoto,
            ThumbnailPhotoType = u.ThumbnailPhoto == null ? null
                : u.ThumbnailPhoto.StartsWith("iVBOR") ? "IMAGE/PNG" : "IMAGE/JPEG"
        };
    }
}
