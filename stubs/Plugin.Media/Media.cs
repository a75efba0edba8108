// Stand-in for Plugin.Media (package not served here): there is no camera or gallery, so taking
// or picking a photo asks the host for an image file through Xamarin.Essentials' FilePicker. The
// file is copied into the app's media folder (Path.Combine(<base>, "media", Directory, Name),
// <base> being ELROVO_DATA or <temp>/elrovo-data), scaled down as PhotoSize asks and re-encoded
// as JPEG at CompressionQuality; a file that is not an image is copied as it is. Cancel -> null.
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;
using SkiaSharp;
using Xamarin.Essentials;

namespace Plugin.Media.Abstractions
{
    public enum PhotoSize
    {
        Full,
        Medium,
        MaxWidthHeight
    }

    public class PickMediaOptions
    {
        public PhotoSize PhotoSize { get; set; } = PhotoSize.Full;
    }

    public class StoreCameraMediaOptions
    {
        public string Directory { get; set; }
        public string Name { get; set; }
        public PhotoSize PhotoSize { get; set; } = PhotoSize.Full;
        public int? MaxWidthHeight { get; set; }
        public int CompressionQuality { get; set; } = 100;
        public bool SaveToAlbum { get; set; }
    }

    public class MediaFile
    {
        public MediaFile(string path) => Path = path;

        public string Path { get; }

        public Stream GetStream() => File.OpenRead(Path);

        /// <summary>The stored file is already upright (no orientation tag is written).</summary>
        public Stream GetStreamWithImageRotatedForExternalStorage() => GetStream();
    }

    public interface IMedia
    {
        Task<bool> Initialize();
        bool IsTakePhotoSupported { get; }
        bool IsPickPhotoSupported { get; }
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);
        Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null);
    }
}

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static IMedia Current { get; } = new FilePickerMedia();
    }

    class FilePickerMedia : IMedia
    {
        static string MediaFolder
        {
            get
            {
                var root = Environment.GetEnvironmentVariable("ELROVO_DATA");
                if (string.IsNullOrEmpty(root))
                    root = Path.Combine(Path.GetTempPath(), "elrovo-data");
                return Path.Combine(root, "media");
            }
        }

        public Task<bool> Initialize() => Task.FromResult(true);

        public bool IsTakePhotoSupported => true;

        public bool IsPickPhotoSupported => true;

        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options)
            => Store("Take a photo (an image file stands for the camera)", options.Directory, options.Name, options.PhotoSize, options.MaxWidthHeight, options.CompressionQuality);

        public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null)
        {
            options = options ?? new PickMediaOptions();
            return Store("Pick a photo", "temp", null, options.PhotoSize, null, 100);
        }

        static async Task<MediaFile> Store(string title, string directory, string name, PhotoSize size, int? maxWidthHeight, int quality)
        {
            var picked = await FilePicker.PickAsync(new PickOptions { PickerTitle = title });
            if (picked == null || string.IsNullOrEmpty(picked.FullPath))
                return null;

            var folder = Path.Combine(MediaFolder, directory ?? string.Empty);
            Directory.CreateDirectory(folder);
            SKBitmap bitmap = null;
            try
            {
                bitmap = SKBitmap.Decode(picked.FullPath);
            }
            catch (Exception)
            {
                // Not decodable here (or no native Skia): the file is stored as it is.
            }
            var target = Path.Combine(folder, string.IsNullOrEmpty(name)
                ? Guid.NewGuid() + (bitmap == null ? Path.GetExtension(picked.FullPath) : ".jpg")
                : name);

            if (bitmap == null)
            {
                File.Copy(picked.FullPath, target, true);
                return new MediaFile(target);
            }

            using (bitmap)
            {
                var scale = 1.0;
                if (size == PhotoSize.Medium)
                    scale = 0.5;
                else if (size == PhotoSize.MaxWidthHeight && maxWidthHeight.HasValue)
                    scale = Math.Min(1.0, (double)maxWidthHeight.Value / Math.Max(bitmap.Width, bitmap.Height));

                var width = Math.Max(1, (int)(bitmap.Width * scale));
                var height = Math.Max(1, (int)(bitmap.Height * scale));
                using (var scaled = scale < 1.0 ? bitmap.Resize(new SKImageInfo(width, height), SKFilterQuality.High) : null)
                using (var image = SKImage.FromBitmap(scaled ?? bitmap))
                using (var data = image.Encode(SKEncodedImageFormat.Jpeg, Math.Max(0, Math.Min(100, quality))))
                using (var stream = File.Create(target))
                    data.SaveTo(stream);
            }
            return new MediaFile(target);
        }
    }
}
