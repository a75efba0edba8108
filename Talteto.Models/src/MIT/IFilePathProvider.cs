/*
 * Contract for objects exposing a name, a path, an origin path and a settable completion flag.
 */
namespace Talteto.Models.MIT
{
    public interface IFilePathProvider
    {
        string Name { get; set; }
        string Path { get; set; }
        string OriginPath { get; set; }
        bool IsCompleted { get; set; }
    }
}
