/*
 * Maps profile models to and from their view models, and turns counting-list JSON files into view
 * models and export lists. Each counting method reads and parses the whole file from disk every
 * time it is called. The parsed CountingListResult is either grouped into locations for counting
 * on screen, reduced to counts for a file summary, or trimmed into an ExportList.
 */
using Talteto.Models.MIT;
using Talteto.Models.Shared.Profile;
using ElroVo.ViewModels;
using ElroVo.ViewModels.MIT;
using ElroVo.ViewModels.MIT.CountingInfo;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using Xamarin.Forms.Internals;

namespace ElroVo.Mappings
{
    public static partial class ViewModelExtensions
    {
        /// <summary>
        /// A null model gives null.
        /// </summary>
        public static ProfileViewModel ToProfileViewModel(this ProfileData model)
        {
            if (model != null)
            {
                return new ProfileViewModel
                {
                    Email = model.Email,
                    FirstName = model.FirstName,
                    ImageData = model.ImageData,
                    ImageType = model.ImageType,
                    LastName = model.LastName,
                    LoginEmail = model.LoginEmail,
                    MobilePhoneNumber = model.MobilePhoneNumber,
                    PhoneNumber = model.PhoneNumber,
                    FullName = (model.FirstName != null && model.LastName != null) ? $"{model.FirstName} {model.LastName}" : model.FirstName ?? model.LastName
                };
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// The type test fails only for null, which returns null. FullName is not carried back,
        /// because ProfileData gets only the separate name parts.
        /// </summary>
        public static ProfileData ToProfileData(this ProfileViewModel model)
        {
            if (model is ProfileViewModel)
            {
                return new ProfileData
                {
                    Email = model.Email,
                    FirstName = model.FirstName,
                    ImageData = model.ImageData,
                    ImageType = model.ImageType,
                    LastName = model.LastName,
                    LoginEmail = model.LoginEmail,
                    MobilePhoneNumber = model.MobilePhoneNumber,
                    PhoneNumber = model.PhoneNumber
                };
            }else
            {
                return null;
            }
        }

        /// <summary>
        /// If no expression is given, the provider's own Path is used. Otherwise the expression is
        /// compiled on every call and run against the provider. The file is read all at once, and
        /// IO or JSON errors go to the caller.
        /// </summary>
        public static CountingListResult ToCountingListResult(this IFilePathProvider fileView, Expression<Func<IFilePathProvider, string>> customPathExpression = null)
        {
            string path = customPathExpression == null
                ? fileView.Path
                : customPathExpression.Compile().Invoke(fileView);

            return JsonConvert.DeserializeObject<CountingListResult>(System.IO.File.ReadAllText(path));
        }

        /// <summary>
        /// Reads the file at Path as a ready-made ExportList, with no conversion from a counting
        /// result.
        /// </summary>
        public static ExportList ToExportList(this FileViewModel fileView)
        {
            return JsonConvert.DeserializeObject<ExportList>(System.IO.File.ReadAllText(fileView.Path));
        }

        /// <summary>
        /// Overload that passes a selector returning Path, so the default file is read.
        /// </summary>
        public static CountingListModel ToCountingListModel(this IFilePathProvider fileModel)
            => fileModel.ToCountingListModel(provider => provider.Path);

        /// <summary>
        /// Reads the file at the path the expression picks (see ToCountingListResult) and groups its
        /// products by warehouse: one location per warehouse, one product per counting line.
        /// </summary>
        public static CountingListModel ToCountingListModel(this IFilePathProvider fileModel, Expression<Func<IFilePathProvider, string>> customPathExpression)
        {
            // Assumes Result and Data are present in the parsed JSON.
            var data = fileModel.ToCountingListResult(customPathExpression).Result.Data;
            // Each Counting entry in each list becomes one product. The warehouse name is null
            // when WarehouseList is missing or has no matching ID.
            var products = data.CountingList.SelectMany(list => list.Counting.Select(counting => new CountingProductModel
            {
                Name = list.Name,
                PosRefId = list.PosRefID,
                Warehouse = new Warehouse { Id = counting.WarehouseID, Name = data.WarehouseList?.FirstOrDefault(w => w.ID == counting.WarehouseID)?.Name },
                Quantities = RetrieveQuantities(counting, list, "VP", "ZVP").ToList()
            }));

            return new CountingListModel
            {
                Name = fileModel.Name,
                Locations = new System.Collections.ObjectModel.ObservableCollection<CountingLocationModel>(products
                    .GroupBy(product => product.Warehouse.Id)
                    .Select(group => new CountingLocationModel(group.First().Warehouse.Name, group.Key, group)))
            };
        }

        /// <summary>
        /// Yields rows lazily: the base unit, then the case unit (vp) if the product has units per
        /// case, then the slave unit (zvp) only when there is a case unit. Each row reads the count
        /// that MitFileService.Update writes for its type.
        /// </summary>
        static IEnumerable<Quantity> RetrieveQuantities(Counting counting, CountingList countingList, string vp, string zvp)
        {
            // The base-unit row is always returned. A row is completed only when the line is
            // marked counted and that row's count has a value.
            yield return new Quantity
            {
                QuantityType = QuantityType.Generic,
                MeasureCode = countingList.MeasureCode,
                DisplayableName = countingList.MeasureCode,
                Value = counting.UnitCount,
                IsCompleted = counting.IsCounted && counting.UnitCount.HasValue
            };
            // For example, UnitsPerCase 6 with SlaveUnitsPerCase 0 yields two rows, Generic and
            // Vp. The Zvp row is checked only inside this branch, so it never appears without a
            // case unit.
            if (countingList.UnitsPerCase > 0)
            {
                yield return new Quantity
                {
                    QuantityType = QuantityType.Vp,
                    MeasureCode = countingList.MeasureCode,
                    DisplayableName = vp,
                    Value = counting.CaseUnitCount,
                    IsCompleted = counting.IsCounted && counting.CaseUnitCount.HasValue
                };

                if (countingList.SlaveUnitsPerCase > 0)
                {
                    yield return new Quantity
                    {
                        QuantityType = QuantityType.Zvp,
                        MeasureCode = countingList.MeasureCode,
                        DisplayableName = zvp,
                        Value = counting.SlaveUnitCount,
                        IsCompleted = counting.IsCounted && counting.SlaveUnitCount.HasValue
                    };
                }
            }
        }

        /// <summary>
        /// BusinessDay is the local date when the method is called, formatted as yyyy-MM-dd, and
        /// CountingType is always "DailyLegacy". Only the count values, the IsCounted flag and the
        /// warehouse IDs of each line are exported, together with its PosRefID.
        /// </summary>
        public static ExportList ToExportList(this CountingListResult resultList)
            => new ExportList
            {
                BusinessDay = DateTime.Now.ToString("yyyy-MM-dd"),
                CountingType = "DailyLegacy",
                CountingList = resultList.Result.Data.CountingList.Select(list => new ExportCountingList
                {
                    PosRefID = list.PosRefID,
                    Counting = new List<ExportCounting>(list.Counting.Select(counting => new ExportCounting
                    {
                        UnitCount = counting.UnitCount,
                        IsCounted = counting.IsCounted,
                        CaseUnitCount = counting.CaseUnitCount,
                        SlaveUnitCount = counting.SlaveUnitCount,
                        WarehouseID = counting.WarehouseID
                    }))
                }).ToList()
            };

        /// <summary>
        /// Parses the file once and counts entries across all lists. For example, lists with 4, 2
        /// and 0 entries, 5 of them counted, give CountedCount 5 and TotalCount 6.
        /// </summary>
        public static FileViewModel ToFileViewModel(this FileModel fileViewModel)
        {
            var countingListResult = fileViewModel.ToCountingListResult();
            return new FileViewModel
            {
                CountedCount = countingListResult.Result.Data.CountingList.SelectMany(x => x.Counting).Count(y => y.IsCounted),
                TotalCount = countingListResult.Result.Data.CountingList.SelectMany(x => x.Counting).Count(),
                Name = fileViewModel.Name,
                Path = fileViewModel.Path,
                InProgress = fileViewModel.InProgress,
                IsCompleted = fileViewModel.IsCompleted,
                OriginPath = fileViewModel.OriginPath
            };
        }

        /// <summary>
        /// Copies only the path and state fields; the counts are worked out again from the file by
        /// ToFileViewModel.
        /// </summary>
        public static FileModel ToFileModel(this FileViewModel fileViewModel)
        {
            return new FileModel
            {
                InProgress = fileViewModel.InProgress,
                IsCompleted = fileViewModel.IsCompleted,
                Name = fileViewModel.Name,
                OriginPath = fileViewModel.OriginPath,
                Path = fileViewModel.Path
            };
        }
    }
}
