/*
 * Holds search text, sort choice and promo return lines for a returns line list. IsFiltered
 * depends only on the trimmed search text, and FilterCount is fixed at 0 whatever is set.
 */
using Talteto.Models.Enums;
using Talteto.Models.Restaurant.Returns;
using System;
using System.Collections.Generic;

namespace ElroVo.ViewModels.Filters
{
    public class ReturnsLineFilterViewModel
    {
        public string SearchString { get; set; } = string.Empty;

        /// <summary>
        /// FilterCount
        /// </summary>
        public int FilterCount => 0;

        /// <summary>
        /// SortField
        /// </summary>
        public ReturnsSortOption SortField { get; set; }

        /// <summary>
        /// SortDirection
        /// </summary>
        public SortDirection SortDirection { get; set; }

        public List<PromoReturnLine> PromoReturn { get; set; }

        public bool IsFiltered => !string.IsNullOrEmpty(SearchString.Trim());
    }
}
