/*
 * Contract that supplies paths to local file storage and a local temporary folder.
 */
namespace Talteto.Shared.Interfaces
{
    public interface IFolderHelper
    {
        string GetLocalFilePath();
        string GetLocalTempFolderPath();
    }
}
