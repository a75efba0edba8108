/*
 * Summary section of empties with a DataNumberScanned value set independently of the Items list.
 */
using System.Collections.Generic;
using Talteto.Shared.ViewModels.Interfaces;

namespace Talteto.Shared.ViewModels
{
    public class DeliverySummaryEmptiesViewModel : IDeliverySummaryViewModel
    {
        public string Title { get; set; } = string.Empty;
        public int DataNumberScanned { get; set; }
        public IList<DriverEmptyViewModel> Items { get; set; } = new List<DriverEmptyViewModel>();
    }
}
