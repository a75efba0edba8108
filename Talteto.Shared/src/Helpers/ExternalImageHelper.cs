/*
 * Gets a photo from the camera or the gallery, shrinks it on disk and returns its path, its Base64
 * content or an ImageSource. GetPictureLocationFromDevice is the shared path for both other public
 * methods. An empty path means no photo was returned, and lacking camera or storage-read
 * permission throws UnauthorizedAccessException. CompressImage recompresses the file at falling
 * quality until it is under 3,000,000 bytes, then puts the result at the original path.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using FreshTinyIoC;
using Talteto.Shared.Services.Shared.Interfaces;
using Xamarin.Essentials;
using Xamarin.Forms;
using Plugin.Media;
using Plugin.Media.Abstractions;

namespace Talteto.Shared.Helpers
{
    public class ExternalImageHelper
    {
        public static async Task<string> GetBase64ImageStringFromDevice(bool fromCamera)
        {
            string picLocation = await GetPictureLocationFromDevice(fromCamera);

            //If the path is returned as empty, that means the user cancelled and possibly didn't take a photo. Return empty
            return string.IsNullOrEmpty(picLocation) ? string.Empty : Convert.ToBase64String(File.ReadAllBytes(picLocation));
        }

        public static async Task<ImageSource> GetImageSourceFromDevice(bool fromCamera)
        {
            string picLocation = await GetPictureLocationFromDevice(fromCamera);

            string fileLocation = picLocation;

            // The file isn't opened here; the stream factory opens it each time the image source
            // loads.
            return string.IsNullOrEmpty(fileLocation) ? null : ImageSource.FromStream(() => { return new FileStream(fileLocation, FileMode.OpenOrCreate); });
        }

        public static async Task<string> GetPictureLocationFromDevice(bool fromCamera)
        {
            // Both permissions are needed even for a gallery pick, and each is requested only if
            // it isn't already granted.
            var cameraStatus = await Permissions.CheckStatusAsync<Permissions.Camera>();
            var storageStatus = await Permissions.CheckStatusAsync<Permissions.StorageRead>();

            if (cameraStatus != PermissionStatus.Granted)
            {
                cameraStatus = await Permissions.RequestAsync<Permissions.Camera>();
            }

            if (storageStatus != PermissionStatus.Granted)
            {
                storageStatus = await Permissions.RequestAsync<Permissions.StorageRead>();
            }

            string tempPathLocation = "Talteto/temp_images/";

            if (cameraStatus == PermissionStatus.Granted &&
                storageStatus == PermissionStatus.Granted)
            {
                await CrossMedia.Current.Initialize();
                // This is checked in gallery mode too, so a device that can't take photos throws
                // NotSupportedException in both modes.
                if (!CrossMedia.Current.IsTakePhotoSupported)
                {
                    throw new NotSupportedException(string.Empty);
                }

                MediaFile picFile;
                if (fromCamera)
                {
                    // Camera shots get a unique GUID file name in the temp folder and are scaled
                    // so neither side exceeds 1500 pixels.
                    picFile = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
                    {
                        Directory = tempPathLocation,
                        Name = $"{Guid.NewGuid()}.jpg",
                        MaxWidthHeight = 1500,
                        CompressionQuality = 100,
                        PhotoSize = PhotoSize.MaxWidthHeight
                    });
                }
                else
                {
                    picFile = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions { PhotoSize = PhotoSize.Medium });
                }

                // When no photo is returned, null is passed, and CompressImage returns at once.
                CompressImage(picFile?.Path);

                return picFile == null ? string.Empty : picFile.Path;
            }
            throw new UnauthorizedAccessException();
        }

        private static void CompressImage(string filePath)
        {
            if (string.IsNullOrEmpty(filePath)) return;

            try
            {
                var imageCompressionService = FreshTinyIoCContainer.Current.Resolve<IImageCompressionService>();

                var fileInfo = new FileInfo(filePath);

                // Quality drops by 5 per pass from 100, so there are at most 20 passes; for
                // example, a 4,000,000-byte file is compressed at 95, then 90, and so on until the
                // output is under 3,000,000 bytes or quality reaches 0.
                var compressionQuality = 100;

                // If the file is too large, keep compressing.
                while (fileInfo.Length >= 3000000L && compressionQuality > 0)
                {
                    compressionQuality -= 5;

                    // We just created a new file, so we need to make a new fileInfo
                    fileInfo = new FileInfo(imageCompressionService.CompressImage(filePath, compressionQuality));
                }

                // Put the compressed result at the original path so callers receive it.
                if (!string.Equals(fileInfo.FullName, Path.GetFullPath(filePath)))
                {
                    File.Copy(fileInfo.FullName, filePath, true);
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }
    }
}
