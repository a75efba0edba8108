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
        /// Returns null for a null model. FullName joins both names with a space, or uses whichever
        /// one is present. For example, "Ana" and null gives "Ana", and both null gives null.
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
        /// A null view model fails the type test and gives null. FullName is not copied back
        /// because it is derived.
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
        /// Reads and parses the file synchronously. The optional expression picks another path from
        /// the provider and is compiled on every call. Without it, Path is used. Read and parse
        /// errors reach the caller.
        /// </summary>
        public static CountingListResult ToCountingListResult(this IFilePathProvider fileView, Expression<Func<IFilePathProvider, string>> customPathExpression = null)
        {
            string path = customPathExpression == null
                ? fileView.Path
                : customPathExpression.Compile().Invoke(fileView);

            return JsonConvert.DeserializeObject<CountingListResult>(System.IO.File.ReadAllText(path));
        }

        public static ExportList ToExportList(this FileViewModel fileView)
        {
            return JsonConvert.DeserializeObject<ExportList>(System.IO.File.ReadAllText(fileView.Path));
        }

        /// <summary>
        /// Loads from the provider's own Path.
        /// </summary>
        public static CountingListModel ToCountingListModel(this IFilePathProvider fileModel)
            => fileModel.ToCountingListModel(provider => provider.Path);

        /// <summary>
        /// Yields rows lazily: the base unit, then the case unit if one exists, then the master
        /// unit only when there is a case unit. The case and master rows swap vp and zvp.
        /// </summary>
        static IEnumerable<Quantity> RetrieveQuantities(Counting counting, CountingList countingList, string vp, string zvp)
        {
            yield return new Quantity
            {
                Uom = counting.Product.Uom,
                Status = QuantityState.Good,
                Title = string.IsNullOrEmpty(counting.Product.Uom)
                    ? ""
                    : $@"{countingList.Product.Uom}s",
                Value = counting.Quantity
            };
            // The case row's value is the base quantity divided by the multiplicand, so 24 with a
            // multiplicand of 6 gives 4.
            if (counting.Product.CaseUnitOfM != null)
            {
                yield return new Quantity
                {
                    Uom = counting.Product.CaseUnitOfM.Uom,
                    Id = counting.Product.CaseUnitOfM.Id,
                    Status = QuantityState.Good,
                    VisualProperties = vp,
                    ZVisualProperties = zvp,
                    UomCategoryType = UomCategoryType.UnitOfMeasure,
                    ValueStar = counting.Product.UnitOfMeasureMultiplicand,
                    SecondaryUomId = counting.Product.Uom,
                    Title = $@"({counting.Product.CaseUnitOfM.Uom}s x {counting.Product.UnitOfMeasureMultiplicand})",
                    Value = counting.Quantity / counting.Product.UnitOfMeasureMultiplicand
                };

                // The master row always has Value 1 and ValueStar 1, and it points back to the
                // case unit through its Id.
                if (counting.Product.MasterUnitOfM is UnitOfMeasure masterUnit)
                {
                    yield return new Quantity
                    {
                        Uom = masterUnit.Uom,
                        Id = masterUnit.Id,
                        Status = QuantityState.Good,
                        VisualProperties = zvp,
                        ZVisualProperties = vp,
                        UomCategoryType = UomCategoryType.AssetControl,
                        ValueStar = 1,
                        SecondaryUomId = counting.Product.CaseUnitOfM.Id,
                        Title = "({0} cases x {1})".Fill((counting.Product.UnitOfMeasureMultiplicand, masterUnit.Uom)),
                        Value = 1
                    };
                }
            }
        }

        /// <summary>
        /// BusinessDay is the device's local date in yyyy-MM-dd form. Only the count figures of
        /// each line are exported, and every other product detail is dropped.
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
        /// Parses the whole file at Path just to fill the counters. For example, 3 counted out of
        /// 10 lines gives CountedCount 3 and TotalCount 10.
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
        /// The counters are not stored. They are rebuilt from the file on the next load.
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
