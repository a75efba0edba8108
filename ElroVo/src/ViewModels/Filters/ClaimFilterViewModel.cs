/*
 * Holds the search text, sort choice and claim list for a claims screen. IsFiltered is true once
 * the trimmed search text is non-empty, so a whitespace-only search counts as unfiltered, while
 * FilterCount stays fixed at 0.
 */
using System;
using System.Collections.Generic;
using Talteto.Models.Enums;
using Talteto.Models.Restaurant.Claims;

namespace ElroVo.ViewModels.Filters
{
    public class ClaimFilterViewModel
    {
        public string SearchString { get; set; } = string.Empty;

        /// <summary>
        /// FilterCount
        /// </summary>
        public int FilterCount => 0;

        /// <summary>
        /// SortField
        /// </summary>
        public ClaimsSortOption SortField { get; set; }

        /// <summary>
        /// SortDirection
        /// </summary>
        public SortDirection SortDirection { get; set; }

        public bool IsFiltered => !string.IsNullOrEmpty(SearchString.Trim());

        /// <summary>
        /// Claims
        /// </summary>
        public List<Claim> Claims { get; set; }
    }
}
