using System.Threading.Tasks;
using Xamarin.Essentials;

namespace ElroVo.Services.MIT
{
    /// <summary>
    /// Lets the user pick a count list file on the device; the platform project implements it.
    /// </summary>
    public interface IDownloadFilePickerService
    {
        Task<FileResult> SelectFile();
    }
}
