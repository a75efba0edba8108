/*
 * Deletes .jpg and .png files older than a given number of days from two temporary image folders
 * under the folder helper's local temp path. StartClearingImagesOlderThan runs the work on the
 * thread pool while holding a lock, so overlapping requests run one after another rather than at
 * the same time. A failure while listing files stops the pass and is reported. A failure deleting
 * a single file is reported and the loop continues with the next file.
 */
using Talteto.Shared.Interfaces;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Services.Shared.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Talteto.Shared.Services.Shared
{
    public class OldImageClearingService : IOldImageClearingService
    {
        private readonly IErrorReportingService _errorReportingService;
        private readonly IFolderHelper _folderHelper;
        private object _sync = new object();

        public OldImageClearingService(IErrorReportingService errorReportingService, IFolderHelper folderHelper)
        {
            _errorReportingService = errorReportingService;
            _folderHelper = folderHelper;
        }

        public Task StartClearingImagesOlderThan(int days)
        {
            return Task.Run(() =>
            {
                lock (_sync)
                {
                    StartClearing(days);
                }
            });
        }

        void StartClearing(int days)
        {
            try
            {
                var files = GetAllImages("Talteto/temp_images/");
                // Example: days = 30 deletes files created more than 30 days before now, and days
                // = 0 deletes everything created before this moment. Creation times are read in
                // UTC to match UtcNow.
                var dateThreshold = DateTime.UtcNow.AddDays(-days);

                foreach (var image in files)
                {
                    if (image.CreationTime < dateThreshold)
                    {
                        Delete(image.FileName);
                    }
                }
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
            }
        }
        private List<(string FileName, DateTime CreationTime)> GetAllImages(string tempImagesFolder)
        {
            // Scans the named folder plus "temp" ("Pictures/temp" on Android); a missing directory
            // contributes no files.
            var filesInTempFolder = GetFilesFromDirectory(BuildFolderPath(PlatformTempPath(tempImagesFolder)));
            var pictures = GetFilesFromDirectory(BuildFolderPath(PlatformTempPath("temp")));

            return filesInTempFolder
                .Concat(pictures)
                .Where(file => file.EndsWith(".jpg") || file.EndsWith(".png"))
                .Select(file => (FileName: file, CreationTime: File.GetCreationTimeUtc(file))).ToList();
        }
        private string[] GetFilesFromDirectory(string path)
        {
            return Directory.Exists(path) ? Directory.GetFiles(path) : new string[] { };
        }
        private string PlatformTempPath(string path)
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                // Slashes are removed, not kept as separators, so "Talteto/temp_images/" becomes
                // "Pictures/Taltetotemp_images".
                return Path.Combine("Pictures", path.Replace("/", ""));
            }

            return path;
        }

        void Delete(string filePath)
        {
            try
            {
                File.Delete(filePath);
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
            }
        }

        private string BuildFolderPath(string folder)
        {
            // All scanned folders are resolved relative to the platform's local temp folder
            // supplied by the folder helper.
            return Path.Combine(_folderHelper.GetLocalTempFolderPath(), folder);
        }
    }
}
