/*
 * Defines the customer return codes and the promotion return models. PromoReturnDetail joins one
 * PromoReturn with its return lines. A PromoReturn holds a PromoReturnHeader with the promotion's
 * descriptions and periods, and the header works out how many days remain until its quest period
 * ends.
 */
using System;
using System.Collections.Generic;
namespace Talteto.Models.Restaurant.Returns
{
    public static class CustomerReturnInputType
    {
        public static string Manual = "MANUAL";
    }

    public static class CustomerReturnReqType
    {
        public static string ChildAid = "CHILDAID";
    }

    public class CustomerReturn
    {
        public long? Id { get; set; }
        public string Key { get; set; }
        public string Barcode { get; set; }
    }
    
    public class PromoReturn
    {
        public long PromoQuestClocid { get; set; }
        public string StateKey { get; set; }
        public string ViewName { get; set; }
        public string UserComment { get; set; }
        public int? Version { get; set; }
        public PromoReturnHeader PromoReturnHeader { get; set; }
        public DateTime? ReqPickupDate { get; set; }
        public DateTime? FirstPrintDate { get; set; }
        public DateTime? LastPrintDate { get; set; }
        public string FirstPrintUserKey { get; set; }
        public string LastPrintUserKey { get; set; }
    }

    public class PromoReturnDetail
    {
        public PromoReturn PromoReturn { get; set; }
        /// <summary>
        /// Starts as an empty list rather than null.
        /// </summary>
        public List<PromoReturnLine> PromoReturnLines { get; set; } = new List<PromoReturnLine>();
    }
    
    public class PromoReturnHeader
    {
        public string PromoQuestId { get; set; }
        public string PromoQuestKey { get; set; }
        public string ShortDescr { get; set; }
        public string LongDescr { get; set; }
        public DateTime? StartQuestPeriod { get; set; }
        public DateTime? EndQuestPeriod { get; set; }
        public DateTime? StartPromoPeriod { get; set; }
        public DateTime? EndPromoPeriod { get; set; }
        public DateTime? StartRetPeriod { get; set; }
        public DateTime? EndRetPeriod { get; set; }
        public string DistTransGrpKeyList { get; set; }
        public bool? AllowPickupDateSelectSw { get; set; }
        public bool? AllowCommentSw { get; set; }

        /// <summary>
        /// Whole days from now until EndQuestPeriod, cut toward zero, so 2 days 20 hours gives 2
        /// and a past end gives a negative number. A null end gives 0. The stored value is compared
        /// with UTC as it stands, with no conversion.
        /// </summary>
        public int DaysUntilOver => EndQuestPeriod?.Subtract(DateTime.UtcNow).Days ?? 0;
    }
}
