/*
 * Holds a user's profile fields, with a combined image data URI and full name derived from them.
 */
namespace Talteto.Models.Shared.Profile
{
    public class ProfileData
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string LoginEmail { get; set; }
        public string ImageData { get; set; }
        public string ImageType { get; set; }
        public string MobilePhoneNumber { get; set; }
        public string PhoneNumber { get; set; }
        /// <summary>
        /// ImageType "IMAGE/PNG" gives "data:image/png;base64," followed by the data; null
        /// ImageData gives null.
        /// </summary>
        public string Image => ImageData == null ? null : "data:" + ImageType?.ToLowerInvariant() + ";base64," + ImageData;
        /// <summary>
        /// Joins both names with a space; if either is null, the other is returned, or null when
        /// both are.
        /// </summary>
        public string FullName => FirstName == null || LastName == null ? FirstName ?? LastName : FirstName + " " + LastName;
    }
}
