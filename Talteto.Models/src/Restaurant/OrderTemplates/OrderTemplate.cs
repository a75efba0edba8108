/*
 * Groups a template header with its lines and derives two totals from the lines that have IsAsrtSW
 * set and IsRopSw false or null.
 */
using System.Collections.Generic;
using System.Linq;

namespace Talteto.Models.Restaurant.OrderTemplates
{
    public class OrderTemplate
    {
        public OrderTemplateHeader CustOrdTemplHeader { get; set; }

        public IList<OrderTemplateLine> CustOrdTemplLines { get; set; } = new List<OrderTemplateLine>();

        public int DefaultQuantity
        {
            get
            {
                // Of those lines, counts the ones whose DefaultQtyOrd is above zero.
                var q = CustOrdTemplLines.Where(y => y.IsAsrtSW && !y.IsRopSw.GetValueOrDefault()).Where(line => line.DefaultQtyOrd > 0).Count();
                return q;
            }
        }

        public int SumQuantity
        {
            get
            {
                // Each DefaultQtyOrd is cut to an int before summing, so 2.9 and 1.5 add up to 3;
                // negative values lower the total.
                var q = CustOrdTemplLines.Where(y => y.IsAsrtSW && !y.IsRopSw.GetValueOrDefault()).Sum(x => (int)x.DefaultQtyOrd);
                return q;
            }
        }
    }
}
