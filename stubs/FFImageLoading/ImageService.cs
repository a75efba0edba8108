// Stand-in for FFImageLoading's ImageService (package not served): the fluent chain
// LoadStream(...).WithCache(...).DownSample(w, h).AsJPGStreamAsync(quality), done with SkiaSharp
// (decode, scale down to fit w x h keeping the aspect ratio, encode as JPEG). Nothing is cached.
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using FFImageLoading.Cache;
using FFImageLoading.Work;
using SkiaSharp;

namespace FFImageLoading
{
    public class ImageService
    {
        public static ImageService Instance { get; } = new ImageService();

        public TaskParameter LoadStream(Func<CancellationToken, Task<Stream>> stream) => new TaskParameter(stream);
    }

    public static class TaskParameterExtensions
    {
        public static async Task<Stream> AsJPGStreamAsync(this TaskParameter parameters, int quality = 90)
        {
            var source = await parameters.Stream(CancellationToken.None).ConfigureAwait(false);
            if (source.CanSeek)
                source.Position = 0;
            var bytes = new MemoryStream();
            source.CopyTo(bytes);
            using (var bitmap = SKBitmap.Decode(bytes.ToArray()))
            {
                if (bitmap == null)
                    throw new InvalidOperationException("The stream holds no image SkiaSharp can decode.");
                var scale = 1.0;
                if (parameters.DownSampleWidth > 0)
                    scale = Math.Min(scale, (double)parameters.DownSampleWidth / bitmap.Width);
                if (parameters.DownSampleHeight > 0)
                    scale = Math.Min(scale, (double)parameters.DownSampleHeight / bitmap.Height);
                var info = new SKImageInfo(Math.Max(1, (int)Math.Round(bitmap.Width * scale)), Math.Max(1, (int)Math.Round(bitmap.Height * scale)));
                using (var resized = scale < 1 ? bitmap.Resize(info, SKFilterQuality.Medium) : bitmap.Copy())
                using (var image = SKImage.FromBitmap(resized))
                using (var data = image.Encode(SKEncodedImageFormat.Jpeg, quality))
                    return new MemoryStream(data.ToArray());
            }
        }
    }
}

namespace FFImageLoading.Work
{
    public class TaskParameter
    {
        public TaskParameter(Func<CancellationToken, Task<Stream>> stream) { Stream = stream; }

        public Func<CancellationToken, Task<Stream>> Stream { get; }
        public CacheType? CacheType { get; private set; }
        public int DownSampleWidth { get; private set; }
        public int DownSampleHeight { get; private set; }

        public TaskParameter WithCache(CacheType cacheType) { CacheType = cacheType; return this; }
        public TaskParameter DownSample(int width = 0, int height = 0) { DownSampleWidth = width; DownSampleHeight = height; return this; }
    }

    /// <summary>A transformation named on an image (the text screen draws none).</summary>
    public interface ITransformation
    {
        string Key { get; }
    }
}

namespace FFImageLoading.Cache
{
    public enum CacheType { Memory, Disk, All, None }
}

namespace FFImageLoading.Helpers
{
    // Named by a `using` in the app (nothing in it is called); the marker makes the namespace exist.
    internal static class NamespaceMarker { }
}
