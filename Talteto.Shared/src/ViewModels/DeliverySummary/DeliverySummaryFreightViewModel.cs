/*
 * Three-level summary model: a section holds groups, and each group holds items identified by
 * SSCC. Error state rolls up from items to groups to the section.
 */
using System.Collections.Generic;
using System.Linq;
using Talteto.Shared.ViewModels.Interfaces;

namespace Talteto.Shared.ViewModels.DeliverySummary
{
    public class DeliverySummaryFreightViewModel : IDeliverySummaryViewModel
    {
        public string Title { get; set; }
        public IList<DeliverySummaryFreightGroupViewModel> Items { get; set; } = new List<DeliverySummaryFreightGroupViewModel>();

        /// <summary>
        /// True when any group reports an error. An empty list yields false, while a null list
        /// would make Any throw.
        /// </summary>
        public bool HasError => Items.Any(x => x.HasError);
    }

    public class DeliverySummaryFreightGroupViewModel
    {
        public string GroupName { get; set; }
        public int PlannedCount { get; set; }
        public int Count { get; set; }

        public bool HasError => Items.Any(x => x.HasError);
        public IList<DeliverySummaryFreightItemViewModel> Items { get; set; } = new List<DeliverySummaryFreightItemViewModel>();
    }

    public class DeliverySummaryFreightItemViewModel
    {
        public string SSCC { get; set; }
        public bool HasError { get; set; }
    }
}
