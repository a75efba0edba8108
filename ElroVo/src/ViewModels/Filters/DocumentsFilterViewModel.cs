using System;using System.Collections.Generic;using System.Linq;
using Talteto.Models.Enums;using Talteto.Models.Restaurant.Deliveries;using Talteto.Models.Restaurant.Returns;using Talteto.Models.Shared.Products;using Xamarin.Forms;
namespace ElroVo.ViewModels.Filters {public class DocumentFilterViewModel { public bool IsFiltered => !string.IsNullOrEmpty(SearchString.Trim()); public string SearchString { get; set; } = string.Empty; }}
