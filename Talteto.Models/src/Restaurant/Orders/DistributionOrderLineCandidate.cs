/*
 * A distribution order line candidate with a derived display key and a derived image path.
 */
using System;
namespace Talteto.Models.Restaurant.Orders
{
    public class DistributionOrderLineCandidate
    {
        public DateTime Ponor { get; set; }
        public string SuKey { get; set; }
        public string RefDistOrdLineId { get; set; }
        public QuantityRuleSet QtyRuleSet { get; set; }
        public string LongDescr { get; set; }
        public string DisplaySuKey { get; set; }
        /// <summary>
        /// Falls back to SuKey when DisplaySuKey is null or empty.
        /// </summary>
        public string ConsolidatedSuKey => !string.IsNullOrEmpty(DisplaySuKey) ? DisplaySuKey : SuKey;
        /// <summary>
        /// Builds a relative path from SuKey: "A1" gives "/products/images/s/A1.jpg", and a null
        /// key gives "/products/images/s/.jpg".
        /// </summary>
        public string ImageUrl => "/products/images/s/" + SuKey + ".jpg";

    }
}
