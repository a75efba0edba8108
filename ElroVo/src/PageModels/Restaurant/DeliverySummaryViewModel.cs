/*
 * Holds the sections of one delivery summary in a single object: key-value details, delivered and
 * returned empties, freight, QIP and its notes, child aid bags, one-way empties and promotion
 * returns. Each section is built as a new instance when the object is created, so readers find a
 * non-null section unless a caller assigns null.
 */
using Talteto.Shared.ViewModels;
using Talteto.Shared.ViewModels.DeliverySummary;
using ElroVo.Helpers;

namespace ElroVo.PageModels.Restaurant
{
    public class DeliverySummaryViewModel
    {
        #region Properties

        /// <summary>
        /// These are plain auto-properties with no change notification, so replacing a whole
        /// section after a view has bound to it will not be seen by that binding.
        /// </summary>
        public DeliverySummaryKeyValueViewModel SummaryDetails { get; set; } = new DeliverySummaryKeyValueViewModel();
        public DeliverySummaryEmptiesViewModel DeliveredEmpties { get; set; } = new DeliverySummaryEmptiesViewModel();
        public DeliverySummaryEmptiesViewModel ReturnedEmpties { get; set; } = new DeliverySummaryEmptiesViewModel();
        public DeliverySummaryFreightViewModel FreightDelivery { get; set; } = new DeliverySummaryFreightViewModel();
        public DeliverySummaryQIPViewModel QIP { get; set; } = new DeliverySummaryQIPViewModel();
        public NotesTripSummaryViewModel QIPNotes { get; set; } = new NotesTripSummaryViewModel();
        public DeliverySummaryStringViewModel ChildAidBags { get; set; } = new DeliverySummaryStringViewModel();
        public DeliverySummaryStringViewModel OneWayEmpties { get; set; } = new DeliverySummaryStringViewModel();
        public DeliverySummaryPromoReturnViewModel PromotionReturns { get; set; } = new DeliverySummaryPromoReturnViewModel();
        #endregion
    }
}
