/*
 * Declares the operations on count list files kept on the device: listing them, caching and
 * updating them from view models, models or a counted quantity, saving an export as an attachment,
 * and loading a file from a path.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Talteto.Models.MIT;
using ElroVo.ViewModels.MIT;
using ElroVo.ViewModels.MIT.CountingInfo;

namespace ElroVo.Services.MIT.DownloadedFileService
{
    /// <summary>
    /// The count list files kept on the device (see MitFileService).
    /// </summary>
    public interface IMitFileService
    {
        IEnumerable<FileModel> All();
        void Cache(FileViewModel fileView);
        void Update(FileViewModel fileView);
        void Update(FileModel fileView, object data);
        Task<string> SaveAttachment(string fileName, ExportList exportModel);
        void Update(FileModel file, CountingProductModel productModel, Quantity quantity);
        Task<FileViewModel> SaveFile(string filePath);
    }
}
