/*
 * Lets the user pick one file with the Xamarin.Essentials picker's default options and returns its
 * result, null when cancelled.
 */
using System;
using System.Threading.Tasks;
using ElroVo.Services.MIT;
using Xamarin.Essentials;

namespace ElroVo.Droid.Services
{
    public class DownloadFilePickerService : IDownloadFilePickerService
    {
        public async Task<FileResult> SelectFile()
        {
            var fileResult = await FilePicker.PickAsync(PickOptions.Default);

            return fileResult;
        }
    }
}
