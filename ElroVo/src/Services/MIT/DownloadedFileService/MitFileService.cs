/*
 * Imports counting-list JSON files into app storage and keeps an index of them in the MonkeyCache
 * barrel. SaveFile reads a file, deserializes it as CountingListResult and rejects it when Result
 * is null. It then writes an origin copy to mit_origin and a timestamped working copy to mit_copy,
 * and appends a FileModel entry to the cached list. Cache and Update rewrite that whole list under
 * one lock by emptying the key and re-adding it with a 90-day expiry. The count overload of Update
 * changes one warehouse entry and serializes the whole result back to the file's Path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Talteto.Models.MIT;
using ElroVo.ViewModels.MIT;
using Talteto.Shared.Services.Interfaces;
using ElroVo.Mappings;
using MonkeyCache.FileStore;
using Newtonsoft.Json;
using Xamarin.Essentials;
using ElroVo.ViewModels.MIT.CountingInfo;
using System.IO;

namespace ElroVo.Services.MIT.DownloadedFileService
{
    public class MitFileService : IMitFileService
    {
        #region fields

        private readonly IErrorReportingService _errorReportingService;
        /// <summary>
        /// Barrel key under which the entire list of imported files is stored as a single value.
        /// </summary>
        private readonly string _copyFileKey = "mit-files";
        private readonly string _attachments = "mit-attachments";
        /// <summary>
        /// Guards the read-modify-write of the barrel list; Cache and Update call All while holding
        /// it, which works because C# locks are reentrant on the same thread.
        /// </summary>
        private object _lockObj = new object();

        #endregion fields

        #region constructor

        public MitFileService(IErrorReportingService errorReportingService)
        {
            _errorReportingService = errorReportingService;
        }

        #endregion constructor

        #region public methods

        public IEnumerable<FileModel> All()
        {
            lock (_lockObj)
            {
                // A missing key yields an empty sequence rather than null, so callers can always
                // enumerate.
                return Barrel.Current.Exists(_copyFileKey) ?
                    Barrel.Current.Get<List<FileModel>>(_copyFileKey)
                    : Enumerable.Empty<FileModel>();
            }
        }

        public void Cache(FileViewModel fileView)
        {
            lock (_lockObj)
            {
                if (fileView != null)
                {
                    // Copies the current entries and appends the new one; names are not checked,
                    // so caching the same file twice produces two entries.
                    List<FileModel> filesList =
                        new List<FileModel>(All())
                        {
                                    fileView.ToFileModel()
                        };

                    //Update-remove and add new
                    if (Barrel.Current.Exists(_copyFileKey))
                    {
                        // The old value is removed before Add stores the rebuilt list with a fresh
                        // 90-day expiry.
                        Barrel.Current.Empty(_copyFileKey);
                    }
                    Barrel.Current.Add(_copyFileKey,
                        filesList,
                        TimeSpan.FromDays(90));
                }
                else
                {
                    // A null argument is only reported; nothing is thrown and the cache is left
                    // untouched.
                    _errorReportingService.ReportError(new Exception("Cannot cache copy file."));
                }
            }
        }

        public void Update(FileViewModel fileView)
        {
            lock (_lockObj)
            {
                if (fileView != null)
                {
                    var filesList = All().ToList();

                    // Only the first entry with a matching Name is changed; with no match MapFile
                    // does nothing and the list is re-stored unchanged.
                    var originFileView = filesList.FirstOrDefault(x=>x.Name == fileView.Name);
                    MapFile(fileView.ToFileModel(), originFileView);

                    //Update-remove and add new
                    if (Barrel.Current.Exists(_copyFileKey))
                    {
                        Barrel.Current.Empty(_copyFileKey);
                    }
                    Barrel.Current.Add(_copyFileKey,
                        filesList,
                        TimeSpan.FromDays(90));
                }
                else
                {
                    _errorReportingService.ReportError(new Exception("Cannot cache copy file."));
                }
            }
        }

        /// <summary>
        /// Overwrites the file at Path with the JSON of data; any failure is reported and not
        /// rethrown, and the barrel index is not touched.
        /// </summary>
        public void Update(FileModel fileView, object data)
        {
            try
            {
                string text = JsonConvert.SerializeObject(data);

                using (StreamWriter outputFile = new StreamWriter(fileView.Path, false))
                {
                    outputFile.Write(text);
                }
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
            }
        }

        /// <summary>
        /// Writes to the mit_attachment folder; an existing file with the same name is replaced.
        /// </summary>
        public async Task<string> SaveAttachment(string fileName, ExportList exportModel)
        {
            var fileContent = JsonConvert.SerializeObject(exportModel);
            return await CreateFile("mit_attachment", fileName, fileContent);
        }

        /// <summary>
        /// Finds the product by Name and PosRefId, then its counting entry for the product's
        /// warehouse id; if any step finds nothing, nothing is written.
        /// </summary>
        public void Update(FileModel file, CountingProductModel productModel, Quantity quantity)
        {
            var fileView = file.ToCountingListResult(null);
            var product = fileView?.Result?.Data?.CountingList
                ?.FirstOrDefault(x => x.Name == productModel.Name && x.PosRefID == productModel.PosRefId);

            var counterInfo = product?.Counting?.FirstOrDefault(x => x.WarehouseID == productModel.Warehouse?.Id);
            if (counterInfo != null)
            {
                // A missing, zero or negative value marks the entry uncounted, but the typed
                // branches below override IsCounted. For example, a Vp quantity of 0 with
                // IsCompleted true sets CaseUnitCount to 0 and IsCounted back to true.
                if (quantity == null || (!quantity.Value.HasValue || quantity.Value <= 0))
                {
                    counterInfo.IsCounted = false;
                }
                else
                {
                    // Any positive quantity clears NotFound on the caller's model, whatever its
                    // QuantityType.
                    productModel.NotFound = false;
                }

                if (quantity?.QuantityType == QuantityType.Vp)
                {
                    counterInfo.CaseUnitCount = quantity.Value;
                    counterInfo.IsCounted = quantity.IsCompleted;
                }

                if (quantity?.QuantityType == QuantityType.Zvp)
                {
                    counterInfo.SlaveUnitCount = quantity.Value;
                    counterInfo.IsCounted = quantity.IsCompleted;
                }

                if (quantity?.QuantityType == QuantityType.Generic)
                {
                    counterInfo.UnitCount = quantity.Value;
                    counterInfo.IsCounted = quantity.IsCompleted;
                }

                // The whole result is serialized back to the file's Path, even when only one count
                // changed.
                Update(file, fileView);
            }
        }

        #endregion public methods

        #region private methods

        /// <summary>
        /// Copies the fields into the cached entry in place; since that entry belongs to the list
        /// being re-stored, the changes reach the barrel.
        /// </summary>
        private static void MapFile(FileModel fileView,FileModel originFileView)
        {
            if (originFileView == null)
            {
                return;
            }
            originFileView.InProgress = fileView.InProgress;
            originFileView.Name = fileView.Name;
            originFileView.Path = fileView.Path;
            originFileView.IsCompleted = fileView.IsCompleted;
            originFileView.OriginPath = fileView.OriginPath;
        }

        /// <summary>
        /// JSON errors from Parse propagate to the caller; a null result or a null Result raises
        /// FileLoadException.
        /// </summary>
        public async Task<FileViewModel> SaveFile(string filePath)
        {
            var fileText = File.ReadAllText(filePath);
            var data = Parse<CountingListResult>(fileText);
            if (!IsFileValid(data))
            {
                throw new FileLoadException("File doesn't cover expected type!");
            }

            return await CreateLocalFiles(filePath, fileText, data);
        }

        private async Task<FileViewModel> CreateLocalFiles(string filePath, string text, CountingListResult data)
        {
            var fileName = Path.GetFileName(filePath);
            // The origin copy keeps the original name, so importing a file with the same name
            // again overwrites it.
            string originPath = await CreateFile("mit_origin", fileName, text);

            string tempText = text;
            // The cached Name and Path refer to this timestamp-prefixed copy, and later Update
            // calls match entries by that name.
            string pathToCopyFolder = await CreateFile("mit_copy",
                            DateTime.Now.ToLocalTime().ToString("yyyy_MM_dd-hh_mm_ss") + "_" + fileName, 
                            tempText);

            var fileInfo = CreateFileInfo(pathToCopyFolder, originPath, data);
            Cache(fileInfo);
            return fileInfo;
        }

        private async Task<string> CreateFile(string folder, string fileName, string text)
        {
            // File.CreateText replaces any existing file, and WriteLineAsync adds a trailing
            // newline after the text.
            var pathToCopyFolder = Path.Combine(GetApplicationDirectory(folder), fileName);
            using (StreamWriter writer = File.CreateText(pathToCopyFolder))
                await writer.WriteLineAsync(text);
            return pathToCopyFolder;
        }

        /// <summary>
        /// Both counts span the counting entries of every product. For example, products with 3 and
        /// 2 entries, 4 of them counted, give CountedCount 4 and TotalCount 5.
        /// </summary>
        private FileViewModel CreateFileInfo(string filePath, string originFilePath, CountingListResult data)
        {
            return new FileViewModel()
            {
                Name = Path.GetFileName(filePath),
                Path = filePath,
                OriginPath = originFilePath,
                IsNew = true,
                CountedCount = data.Result.Data.CountingList
                .SelectMany(x => x.Counting)
                .Count(y => y.IsCounted),
                TotalCount = data.Result.Data.CountingList
                .SelectMany(x => x.Counting).Count()
            };
        }

        private bool IsFileValid(CountingListResult data)
        {
            return data?.Result != null;
        }

        private TType Parse<TType>(string text)
        {
            return JsonConvert.DeserializeObject<TType>(text);
        }

        private string GetApplicationDirectory(string folder)
        {
            // The folder under AppDataDirectory is created on first use.
            var folderPath = Path.Combine(FileSystem.AppDataDirectory, folder);
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }

            return folderPath;
        }

        #endregion private methods
    }
}
