/*
 * Summary of an order template: id, descriptions, version, last order date, line and SU totals,
 * price totals with currency, copy and privacy keys, and keys of the first product.
 */
using System;

namespace Talteto.Models.Restaurant.OrderTemplates
{
    public class OrderTemplateHeader
    {
        public int CustOrdTemplId { get; set; }
        public int LineCount { get; set; }
        public string ShortDescr { get; set; }
        public string LongDescr { get; set; }
        public int? Version { get; set; }
        public DateTime? LastOrdDate { get; set; }
        public int SumLineCountWithQty { get; set; }
        public int SumSU { get; set; }
        /// <summary>
        /// Non-nullable, like DefaultSumPrice, so both read 0 when no value is set.
        /// </summary>
        public double SumPrice { get; set; }
        public double DefaultSumPrice { get; set; }
        public string CurrencyKey { get; set; }
        public string CopyKey { get; set; }
        public string PrivacyLevel { get; set; }
        public string FirstSUKey { get; set; }
        public string FirstDisplaySUKey { get; set; }
        public string FirstSUId { get; set; }
        /// <summary>
        /// Held as text, not as a number.
        /// </summary>
        public string SumWeight { get; set; }
    }
}
