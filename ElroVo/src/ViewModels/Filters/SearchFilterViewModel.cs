/*
 * Holds only search text; IsFiltered becomes true once that text, trimmed of whitespace, is
 * non-empty.
 */
using System;

using Talteto.Models.Enums;
using Talteto.Models.Restaurant.Deliveries;
using Talteto.Models.Restaurant.Returns;
using Talteto.Models.Shared.Products;
using Xamarin.Forms;

namespace ElroVo.ViewModels.Filters
{
    public class SearchFilterViewModel
    {
        public string SearchString { get; set; } = string.Empty;

        public bool IsFiltered => !string.IsNullOrEmpty(SearchString.Trim());
    }
}
