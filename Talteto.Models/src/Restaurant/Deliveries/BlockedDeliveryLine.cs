/*
 * Holds one delivery line as plain data, with two computed values: a display key that falls back
 * to the raw key, and a blocked flag read from the block type.
 */
using System;

namespace Talteto.Models.Restaurant.Deliveries
{
    public class BlockedDeliveryLine
    { 

        public string BlockType { get; set; }

        public string SuKey { get; set; }

        public string LongDescription { get; set; }

        public double? QuantityOrdered { get; set; }

        public double? QuantityDelivered { get; set; }

        public double? QuantityInvoiced { get; set; }

        public string UomKey { get; set; }

        public DateTime? DeliveryDate { get; set; }

        public string DisplaySuKey { get; set; }

        /// <summary>
        /// Uses DisplaySuKey unless it is null or empty, so DisplaySuKey "" with SuKey "A1" gives
        /// "A1".
        /// </summary>
        public string ConsolidatedSuKey => !string.IsNullOrEmpty(DisplaySuKey) ? DisplaySuKey : SuKey;

        /// <summary>
        /// Compares the exact text without regard to case; a null BlockType gives null on the left,
        /// so the result is false.
        /// </summary>
        public bool IsBlocked => BlockType?.ToLowerInvariant() == "linesnotransmit";
    }
}
