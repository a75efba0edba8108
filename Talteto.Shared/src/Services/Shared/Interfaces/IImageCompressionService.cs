/*
 * Declares compressing the image at a path with an integer quality, returning a string.
 */
namespace Talteto.Shared.Services.Shared.Interfaces
{
    public interface IImageCompressionService
    {
        string CompressImage(string path, int compressionQuality);
    }
}
