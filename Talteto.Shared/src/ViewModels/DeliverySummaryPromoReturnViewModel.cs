/*
 * Two-level promo return summary. Groups carry short and long descriptions and hold lines with
 * material key, quantity, unit key and planned-deviation flags.
 */
using System.Collections.Generic;
using Talteto.Shared.ViewModels.Interfaces;

namespace Talteto.Shared.ViewModels
{
    public class DeliverySummaryPromoReturnViewModel : IDeliverySummaryViewModel
    {
        public string Title { get; set; } = string.Empty;
        public IList<DeliverySummaryPromoReturnGroupViewModel> Items { get; set; } = new List<DeliverySummaryPromoReturnGroupViewModel>();
    }

    public class DeliverySummaryPromoReturnGroupViewModel
    {
        public string ShortDescription { get; set; }
        public string LongDescription { get; set; }
        public List<DeliverySummaryPromoReturnItemViewModel> Items { get; set; } = new List<DeliverySummaryPromoReturnItemViewModel>();
    }

    public class DeliverySummaryPromoReturnItemViewModel
    {
        public string MaterialKey { get; set; }
        public string ShortDescription { get; set; }
        public int Quantity { get; set; }
        public string QtyUomKey { get; set; }
        /// <summary>
        /// Plain settable flags; nothing in this class keeps them consistent with Quantity or with
        /// each other.
        /// </summary>
        public bool MoreThanPlanned { get; set; }
        public bool LessThanPlanned { get; set; }
    }
}
