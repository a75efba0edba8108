/*
 * Maps user profiles between the admin backend and the shared profile model. A full profile is
 * read in, and only the editable contact fields are sent back for an update.
 */
using BackendInterface = Talteto.Backend.Admin;
using ModelsInterface = Talteto.Models.Shared.Profile;

namespace Talteto.Shared.Mappings
{
    public static class ProfileMappingExtensions
    {
        public static ModelsInterface.ProfileData ToProfileData(this BackendInterface.UserActiveDirectoryProfile profile)
        {
            if (profile == null)
            {
                return null;
            }

            // Login becomes LoginEmail, the thumbnail photo and its type become ImageData and
            // ImageType, and TelephoneNumber becomes PhoneNumber.
            return new ModelsInterface.ProfileData
            {
                Email = profile.Email,
                FirstName = profile.FirstName,
                LastName = profile.LastName,
                LoginEmail = profile.Login,
                ImageData = profile.ThumbnailPhoto,
                ImageType = profile.ThumbnailPhotoType,
                MobilePhoneNumber = profile.MobilePhoneNumber,
                PhoneNumber = profile.TelephoneNumber,
            };
        }
        
        public static BackendInterface.UserProfileDataForUpdate ToUpdateData(this ModelsInterface.ProfileData profile)
        {
            if (profile == null)
            {
                return null;
            }

            // LoginEmail and the image fields are not part of the update, so changes to them on
            // the model are not sent.
            return new BackendInterface.UserProfileDataForUpdate
            {
                Email = profile.Email,
                FirstName = profile.FirstName,
                LastName = profile.LastName,
                MobilePhoneNumber = profile.MobilePhoneNumber,
                TelephoneNumber = profile.PhoneNumber
            };
        }
    }
}
