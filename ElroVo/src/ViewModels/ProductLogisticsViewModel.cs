/*
 * One logistics entry for a product: optional date, items text, key type and the order it belongs
 * to.
 */
using System;

namespace ElroVo.ViewModels
{
    public class ProductLogisticsViewModel
    {
        public DateTime? Date { get; set; }

        public string Items { get; set; }

        public LogisticsKeyType Type { get; set; }

        /// <summary>
        /// Formats with the current culture, for example day 5 of March gives "5 March ‘" followed
        /// by the two-digit year. A null Date leaves both parts empty, so the result is " ‘".
        /// </summary>
        public string HeaderDate => $"{Date?.ToString("d MMMM")} ‘{Date?.ToString("yy")}";

        public string OrderId { get; set; }

        public string OrderType { get; set; }

        public string CustOrdGrpKey { get; set; }
    }
}
