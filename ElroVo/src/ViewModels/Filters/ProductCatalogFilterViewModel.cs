/*
 * Keeps product catalog filter and sort state, including three nullable flags where null means the
 * criterion is not applied. IsFiltered and FilterCount are recomputed from the current values on
 * each read.
 */
using System.Collections.Generic;

using Talteto.Models.Enums;
using Talteto.Models.Shared.Products;
using System.Linq;
using System.Collections.ObjectModel;

namespace ElroVo.ViewModels.Filters
{
    public class ProductCatalogFilterViewModel
    {
        public string SearchString { get; set; } = string.Empty;

        public ObservableCollection<TemperatureZoneViewModel> TempZones { get; set; } = new ObservableCollection<TemperatureZoneViewModel>();

        public List<string> FilteredDisplayGroups { get; set; } = new List<string>();
        /// <summary>
        /// False still counts as a filter: only null keeps CanBeOrdered, IsPushed or IsForecasted
        /// out of IsFiltered and FilterCount.
        /// </summary>
        public bool? CanBeOrdered { get; set; }

        public bool? IsPushed { get; set; }

        public bool? IsForecasted { get; set; }

        /// <summary>
        /// Products
        /// </summary>
        public List<Product> Products { get; set; }

        /// <summary>
        /// SortField
        /// </summary>
        public ProductCatalogSortOption SortField { get; set; }

        /// <summary>
        /// SortDirection
        /// </summary>
        public SortDirection SortDirection { get; set; }

        public bool IsFiltered =>
            (!string.IsNullOrEmpty(SearchString.Trim())) ||
            TempZones.Any(z => z.IsActive) ||
            CanBeOrdered.HasValue ||
            IsPushed.HasValue ||
            IsForecasted.HasValue ||
            (FilteredDisplayGroups.Count > 0);

        public int FilterCount
        {
            get
            {
                // One active zone, IsPushed true, CanBeOrdered false and two display groups give 1
                // + 1 + 1 + 2 = 5.
                int result = 0;

                if (TempZones.Any())
                    result += TempZones.Count(z => z.IsActive);

                if (CanBeOrdered.HasValue)
                    result++;

                if (IsPushed.HasValue)
                    result++;

                if (IsForecasted.HasValue)
                    result++;

                result += FilteredDisplayGroups.Count;

                return result;
            }
        }

        public ProductCatalogFilterViewModel()
        {
            // Products has no initializer of its own, so the constructor gives it, and
            // FilteredDisplayGroups, a new empty list.
            FilteredDisplayGroups = new List<string>();
            Products = new List<Product>();
        }
    }
}
