using Talteto.Models.Shared.Profile;
using System.Threading.Tasks;

namespace Talteto.Shared.Services.Interfaces
{
    public interface IProfileService
    {
        /// <summary>
        /// Gets the profile info from the local storage if no or refreshFromOnline set to false
        /// </summary>
        ///<param name="refreshFromOnline">
        /// If true it will call againg the online service.
        /// Useful when we want the latest info about the user
        /// </param>
        /// <returns></returns>
        Task<ProfileData> GetProfileInfo(bool refreshFromOnline);
        /// <summary>
        /// Returns a ProfileData rather than a success flag.
        /// </summary>
        Task<ProfileData> SaveProfileInfo(ProfileData profileData);
        /// <summary>
        /// Takes a file path; the overload below takes raw bytes. Both return a success bool.
        /// </summary>
        Task<bool> SaveProfilePicture(string imagePath);
        Task<bool> SaveProfilePicture(byte[] imageBytes);
    }
}
